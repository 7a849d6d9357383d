// Stand-in for the Access database that the pages reach through System.Data.OleDb (the Jet OLE DB provider),
// which does not exist off Windows. It is compiled into the forum's own assembly, where these types win over
// System.Data's, and runs the pages' Access SQL on SQLite through Mono.Data.Sqlite, as Jet would:
// '?' placeholders bound by position and converted to their OleDbType, "select top N", Date() and Date()-N,
// Int32 counts and integer columns, DateTime columns, date/time text stored in a sortable form, and the
// database file made from the schema script beside it when it is missing. Each call reads its results
// fully and releases SQLite at once, so a reader or connection that a page leaves open locks nothing.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer = 3,
		VarWChar = 202,
		LongVarWChar = 203
	}

	public class OleDbParameter
	{
		internal OleDbType? Type;

		public OleDbParameter(string name, object value)
		{
			Value = value;
		}

		public object Value { get; set; }

		// The value as Jet takes it: converted to the parameter's type, null as DBNull.
		internal object Bound()
		{
			if (Value == null || Value is DBNull)
				return DBNull.Value;
			if (Type == OleDbType.Integer)
				return Convert.ToInt32(Value);
			if (Type != null)
				return OleDbConnection.Sortable(Convert.ToString(Value));
			return Value is string ? OleDbConnection.Sortable((string)Value) : Value;
		}
	}

	public class OleDbParameterCollection
	{
		internal readonly List<OleDbParameter> Items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter parameter)
		{
			Items.Add(parameter);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType type)
		{
			OleDbParameter parameter = Add(new OleDbParameter(name, null));
			parameter.Type = type;
			return parameter;
		}

		public OleDbParameter Add(string name, object value)
		{
			return Add(new OleDbParameter(name, value));
		}

		public OleDbParameter AddWithValue(string name, object value)
		{
			return Add(new OleDbParameter(name, value));
		}
	}

	public class OleDbConnection
	{
		private static readonly object CreateLock = new object();
		internal readonly string Path;

		public OleDbConnection(string connectionString)
		{
			Match source = Regex.Match(connectionString, @"Data Source=([^;]+)", RegexOptions.IgnoreCase);
			string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string
				?? System.IO.Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
			Path = source.Groups[1].Value.Trim().Replace("|DataDirectory|", dataDirectory + "/").Replace('\\', '/');
		}

		public void Open()
		{
		}

		public void Close()
		{
		}

		// A text in the current culture's DateTime.ToString() form becomes "yyyy-MM-dd HH:mm:ss", as the schema's defaults.
		internal static string Sortable(string text)
		{
			DateTimeFormatInfo format = CultureInfo.CurrentCulture.DateTimeFormat;
			DateTime time;
			if (DateTime.TryParseExact(text, format.ShortDatePattern + " " + format.LongTimePattern, CultureInfo.CurrentCulture, DateTimeStyles.None, out time))
				return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			return text;
		}

		// Access SQL to SQLite: top N, Date()-N, date/time literals, and '?' to numbered parameters.
		internal static string Translate(string sql)
		{
			string limit = "";
			Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
			if (top.Success)
			{
				limit = " LIMIT " + top.Groups[1].Value;
				sql = "SELECT " + sql.Substring(top.Length);
			}
			sql = Regex.Replace(sql, @"Date\(\)(\s*-\s*(\d+))?", m => "'" + DateTime.Today.AddDays(-(m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0)).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"'([^']*)'", m => "'" + Sortable(m.Groups[1].Value) + "'");
			StringBuilder result = new StringBuilder();
			bool quoted = false;
			int index = 0;
			foreach (char c in sql)
			{
				if (c == '\'')
					quoted = !quoted;
				if (c == '?' && !quoted)
					result.Append("@p" + index++);
				else
					result.Append(c);
			}
			return result.ToString().TrimEnd(' ', ';') + limit;
		}

		// Runs one statement on a connection of its own, made from the schema script first if the file is missing.
		internal T Run<T>(string sql, OleDbParameterCollection parameters, Func<SqliteCommand, T> action)
		{
			lock (CreateLock)
			{
				if (!File.Exists(Path))
				{
					string script = File.ReadAllText(System.IO.Path.ChangeExtension(Path, ".sql"));
					using (SqliteConnection create = new SqliteConnection("Data Source=" + Path + ".new"))
					{
						create.Open();
						using (SqliteCommand command = new SqliteCommand(script, create))
							command.ExecuteNonQuery();
					}
					File.Move(Path + ".new", Path);
				}
			}
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Path))
			{
				connection.Open();
				using (SqliteCommand busy = new SqliteCommand("PRAGMA busy_timeout=30000", connection))
					busy.ExecuteNonQuery();
				using (SqliteCommand command = new SqliteCommand(Translate(sql), connection))
				{
					for (int i = 0; i < parameters.Items.Count; i++)
						command.Parameters.Add(new SqliteParameter("@p" + i, parameters.Items[i].Bound()));
					return action(command);
				}
			}
		}

		// Reads a whole result, integers as Int32, each column typed by its values, as Jet returns them.
		internal static DataTable Read(SqliteCommand command)
		{
			DataTable table = new DataTable();
			List<object[]> rows = new List<object[]>();
			using (SqliteDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					object[] values = new object[reader.FieldCount];
					for (int i = 0; i < values.Length; i++)
					{
						values[i] = reader.GetValue(i);
						if (values[i] is long)
							values[i] = Convert.ToInt32(values[i]);
					}
					rows.Add(values);
				}
				for (int i = 0; i < reader.FieldCount; i++)
				{
					Type type = reader.GetFieldType(i) == typeof(long) ? typeof(int) : reader.GetFieldType(i);
					bool first = true;
					foreach (object[] values in rows)
						if (!(values[i] is DBNull))
						{
							type = first || type == values[i].GetType() ? values[i].GetType() : typeof(object);
							first = false;
						}
					table.Columns.Add(reader.GetName(i), type);
				}
			}
			foreach (object[] values in rows)
				table.Rows.Add(values);
			return table;
		}
	}

	public class OleDbDataReader
	{
		private readonly DataTable table;
		private int row = -1;

		internal OleDbDataReader(DataTable table)
		{
			this.table = table;
		}

		public bool Read()
		{
			return ++row < table.Rows.Count;
		}

		public void Close()
		{
		}
	}

	public class OleDbCommand
	{
		private readonly string sql;

		public OleDbCommand(string sql, OleDbConnection connection)
		{
			this.sql = sql;
			Connection = connection;
			Parameters = new OleDbParameterCollection();
		}

		public OleDbConnection Connection { get; set; }

		public OleDbParameterCollection Parameters { get; private set; }

		internal DataTable Table()
		{
			return Connection.Run(sql, Parameters, OleDbConnection.Read);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Table());
		}

		public object ExecuteScalar()
		{
			DataTable table = Table();
			return table.Rows.Count == 0 ? null : table.Rows[0][0];
		}

		public int ExecuteNonQuery()
		{
			return Connection.Run(sql, Parameters, command => command.ExecuteNonQuery());
		}
	}

	public class OleDbDataAdapter
	{
		public OleDbDataAdapter(string sql, OleDbConnection connection)
			: this(new OleDbCommand(sql, connection))
		{
		}

		public OleDbDataAdapter(OleDbCommand command)
		{
			SelectCommand = command;
		}

		public OleDbCommand SelectCommand { get; set; }

		public int Fill(DataSet dataSet, string srcTable)
		{
			return Fill(dataSet, 0, int.MaxValue, srcTable);
		}

		public int Fill(DataSet dataSet, int startRecord, int maxRecords, string srcTable)
		{
			DataTable table = SelectCommand.Table();
			for (int i = table.Rows.Count - 1; i >= 0; i--)
				if (i < startRecord || i - startRecord >= maxRecords)
					table.Rows.RemoveAt(i);
			table.TableName = srcTable;
			dataSet.Tables.Add(table);
			return table.Rows.Count;
		}
	}
}
