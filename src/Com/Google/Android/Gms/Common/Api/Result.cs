/*
 * Declares the result contract: every result object exposes a Status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api {
public interface Result {
  Status getStatus();
}
}  // namespace Com.Google.Android.Gms.Common.Api
