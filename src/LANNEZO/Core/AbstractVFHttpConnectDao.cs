/*
 * Generic HTTP request base. OnPreExecute shows the loading indicator and picks the target,
 * OnConnect sends the request on the connection manager's coroutine, and OnPostExecute parses the
 * stored response. Subclasses supply Cgi for the endpoint and parameters, ConvertResult to turn
 * the body into T, CheckResultCorrect to validate it, and GetResult to turn T into the callback's
 * R.
 */
using UnityEngine;
using SolteDor;
using SolteDor.Core;

namespace LANNEZO.Core
{
     /// <summary>
     /// VFHttpConnectDao
     /// </summary>
     /// <param name="T">APIからResultで返却される型</param>
     /// <param name="R">Callbackで返却される型</param>
    //------------------------------
    //　T … ResultのJson
    //　R … callbackのResult
    //------------------------------
    public abstract class AbstractVFHttpConnectDao<T, R> : AbstractVFDataTransmissionDao
    {
        //コールバック
        private System.Action<R> CallbackMethod;

        //APIの結果
        private ApiResponseInfo Result;
        /// <summary>
        /// Only set when the endpoint uses dummy JSON; it then holds the endpoint's ApiName instead
        /// of a real URL.
        /// </summary>
        private string Url;
        private string ParamJson;
        private bool IsDummyJsonFlag;
        //============================
        //　Initialize
        //============================
        //コンストラクタ
        public AbstractVFHttpConnectDao(System.Action<R> callback, System.Action<ApiErrorInfo, System.Action> errorDelegate = null) : base(errorDelegate)
        {
            CallbackMethod = callback;
        }

        //-----------------
        //　実行制御系
        //-----------------
        protected override bool IsShowIndicator { get { return true; } }
        /// <summary>
        /// By default requests of this kind both show and hide the loading indicator.
        /// </summary>
        protected override bool IsHideIndicator { get { return true; } }

        protected abstract IVFCgi Cgi { get; }

        //------------------------
        //　事前処理
        //------------------------
        protected override void OnPreExecute()
        {

            if (IsShowIndicator) { VFLoadingIndicator.Show(); }

            IsDummyJsonFlag = Cgi.IsDummyJson;

            // Params is read on each access; the base endpoint returns a new empty dictionary, so
            // the request JSON is only displayed when a subclass supplies parameters.
            if (Cgi.Params != null && Cgi.Params.Count > 0)
            {
                JsonDisplay.DisplayJson(Cgi.Url, Cgi.Params.Json, Color.yellow);
            }

            if (IsDummyJsonFlag)
            {
                Url = Cgi.ApiName;
            }
        }


        //------------------------
        //　イベント定義
        //------------------------
        protected override void OnConnect()
        {

            var www = new VCHttpWebRequest();
            www.SetRequestParam(Cgi.Params, Cgi.GetParams);
            // Dummy requests go to the ApiName captured in OnPreExecute rather than the endpoint
            // URL.
            www.SetURL(IsDummyJsonFlag ? Url : Cgi.Url);


            //リクエストを飛ばす
            VFApiConnectManager.Instance.StartCoroutine(www.ConnectStartAsync((resp) =>
            {
                if (resp.result)
                {
                    Debug.Log("Result:" + resp.result + " : 【data】->" + resp.data + " 【url】->" + resp.url);

                    // The stored response is what OnPostExecute later parses; it stays null when
                    // the request fails.
                    Result = resp;

                    www = null;

                    IsFinish = true;
                }
                else
                {
                    // On failure the error handler receives a continuation that marks the
                    // operation finished, leaving Result null.
                    ErrorDelegate(resp.errorInfo, () => { IsFinish = true; });
                }
            }));
        }

        /// <summary>
        ///     事後処理
        /// </summary>
        /// <returns></returns>
        protected override bool OnPostExecute()
        {

            if (IsHideIndicator) { VFLoadingIndicator.Hide(); }
            // With no response the callback gets default(R), such as null for reference types, and
            // the stage reports false.
            if (Result == null)
            {
                if (CallbackMethod != null) CallbackMethod(default(R));
                return false;
            }
            JsonDisplay.DisplayJson(Cgi.Url, Result.data, Color.cyan);
            //JSONをT型に変換
            var resultJson = ConvertResult(Result.data);

            // A response that fails the check returns false without invoking the callback.
            if (!CheckResultCorrect(resultJson))
            {
                return false;
            }

            if (CallbackMethod != null) CallbackMethod(GetResult(resultJson));
            return true;
        }

        //============================
        //　サーバーから返ってくる値のCheck系
        //============================
        //string型からT型に変換する処理
        protected abstract T ConvertResult(string result);

        //T型の帳票に間違いがないかの確認を行う
        /// <summary>
        ///     メンテナンスチェック
        /// </summary>
        protected abstract bool CheckResultCorrect(T result);

        /// <summary>
        ///     TからRに変換するメソッド
        /// </summary>
        protected abstract R GetResult(T json);
    }
}
