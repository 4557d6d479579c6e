/*
 * Describes one server endpoint: subclasses supply a directory and a name, Url joins them through
 * the directory's GetPath, and UrlWithParams appends the GET parameters. By default a request is a
 * POST with no parameters, no dummy JSON and the configured encryption type.
 */
namespace LANNEZO.Core
{
	public abstract class AbstractVFCgi : IVFCgi
	{

		//============================
		//　Initialize
		//============================
		//コンストラクタ
		protected AbstractVFCgi()
		{
		}

		//------------
		//　URL
		//------------
		protected abstract IVFDirectory Directory { get; }
		/// <summary>
		/// Combined with Directory to build Url; the base class gives no default.
		/// </summary>
		public abstract string Name { get; }

		//パラメータ
		public virtual VFJsonDictionary Params { get { return new VFJsonDictionary(); } }

		//パラメータ(GET)
		public virtual VFJsonDictionary GetParams { get { return new VFJsonDictionary(); } }

		//暗号化の方式
		public virtual IVFEncryptType EncryptType { get { return VFSettingManager.Config.ConnectEncryptType; } }

		//リクエストメソッドがPOSTか
		public virtual bool IsPost { get { return true; } }

		//ダミーJsonフラグ
		public virtual bool IsDummyJson { get { return false; } }

		//ダミーJSON名
		public virtual string ApiName { get { return string.Empty; } }

		//------------
		//　Property
		//------------
		//URL
		public string Url { get { return Directory.GetPath(Name); } }

		//URL(GETパラメータ付き）
		public string UrlWithParams { get { return VFStringUtil.ConcatCgiParams(Url, GetParams); } }
	}
}
