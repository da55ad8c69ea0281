/*
 * Declares a callback that receives a result of type R, limited to Result implementations, through
 * onResult.
 */
namespace Com.Google.Android.Gms.Common.Api {
public interface ResultCallback<R> where R:Result{
void onResult(R arg_Result_1);
}
}
