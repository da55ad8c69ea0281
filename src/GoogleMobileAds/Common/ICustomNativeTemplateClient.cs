/*
 * Contract for a custom native template ad: read its template id, asset names, and text and image
 * bytes by key, and report clicks and impressions.
 */
using System.Collections.Generic;
using UnityEngine;
namespace GoogleMobileAds.Common {
internal interface ICustomNativeTemplateClient {
    string GetTemplateId();
    byte[] GetImageByteArray(string key);
    List<string> GetAvailableAssetNames();
    string GetText(string key);
    void PerformClick(string assetName);
    void RecordImpression();
}
}
