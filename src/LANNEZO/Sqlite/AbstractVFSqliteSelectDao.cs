using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using Microsoft.Data.Sqlite;

namespace LANNEZO.Sqlite
{
	/// <summary>
	/// One SELECT on a local SQLite database file, queued on VFApiConnectManager like a request.
	/// Each row becomes a VFJsonDictionary keyed by column alias; GetResult turns the rows into T
	/// for the callback. A database error goes to the shared error handler and the callback gets
	/// default(T).
	/// </summary>
	public abstract class AbstractVFSqliteSelectDao<T> : AbstractVFDataTransmissionDao
	{
		private IVFResource DbFile;
		private Action<T> CallbackMethod;
		private IList<VFJsonDictionary> Rows;

		public AbstractVFSqliteSelectDao(IVFResource dbFile, Action<T> callback)
		{
			DbFile = dbFile;
			CallbackMethod = callback;
		}

		protected abstract string Query { get; }

		// Bound to the query's ? placeholders in order.
		protected abstract IList<object> ParamList { get; }

		protected abstract T GetResult(IList<VFJsonDictionary> result);

		protected override void OnConnect()
		{
			try
			{
				Rows = Select();
			}
			catch (SqliteException e)
			{
				VFSettingManager.Delegate.HandleError(e);
			}
			IsFinish = true;
		}

		protected override bool OnPostExecute()
		{
			if (Rows == null)
			{
				if (CallbackMethod != null) CallbackMethod(default(T));
				return false;
			}
			if (CallbackMethod != null) CallbackMethod(GetResult(Rows));
			return true;
		}

		private IList<VFJsonDictionary> Select()
		{
			var csb = new SqliteConnectionStringBuilder { DataSource = DbFile.PathWithExtention, Mode = SqliteOpenMode.ReadOnly, Pooling = false };
			using (var connection = new SqliteConnection(csb.ToString()))
			{
				connection.Open();
				var command = connection.CreateCommand();
				command.CommandText = NumberPlaceholders(Query);
				var values = ParamList;
				for (int i = 0; values != null && i < values.Count; i++)
				{
					command.Parameters.AddWithValue("?" + (i + 1), values[i] ?? DBNull.Value);
				}
				var rows = new List<VFJsonDictionary>();
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var row = new VFJsonDictionary();
						for (int i = 0; i < reader.FieldCount; i++)
						{
							row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
						}
						rows.Add(row);
					}
				}
				return rows;
			}
		}

		// Microsoft.Data.Sqlite binds by name only, so each bare ? outside quotes becomes ?1, ?2, ...
		// (SQLite's own numbered form of the same position).
		private static string NumberPlaceholders(string sql)
		{
			var sb = new StringBuilder();
			char quote = '\0';
			int number = 0;
			foreach (var c in sql)
			{
				if (quote != '\0') { if (c == quote) quote = '\0'; }
				else if (c == '\'' || c == '"' || c == '`') quote = c;
				else if (c == '?') { sb.Append('?').Append(++number); continue; }
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
