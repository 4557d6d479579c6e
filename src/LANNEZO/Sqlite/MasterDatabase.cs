using LANNEZO.Core;

namespace LANNEZO.Sqlite
{
	/// <summary>
	/// The local master database file, persistentDataPath/Database/master.db (the same path under
	/// the download root). Its tables are those of master_schema.sql.
	/// </summary>
	public class MasterDatabase : AbstractVFResource
	{
		private static readonly IVFLocalDirectory DatabaseDir = new VFResourceDirectory("Database/");

		protected override string Name { get { return "master.db"; } }
		protected override IVFLocalDirectory LocalDir { get { return DatabaseDir; } }
	}
}
