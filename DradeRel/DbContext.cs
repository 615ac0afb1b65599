/*
 * Keeps the proxy settings in a local SQLite file, settings.data, under the ClientConfiguration
 * folder of ClientStatus.filepaths. The constructor obtains one connection, and creates the
 * ProxySettings table first when the file does not exist yet. Each read, insert or update then
 * opens that connection, runs a single command and closes it again in a finally block. The
 * settings methods log errors through ClientStatus and swallow them, so callers get defaults or no
 * change instead of an exception.
 */
using System;
using System.Windows.Forms;
using System.Data.SQLite;//used for database connection
using System.Security.AccessControl;
using System.IO;
using System.Security.Principal;



namespace DradeRel
{
    class DbContext : IDbContext
    {
        /// <summary>
        /// Created once per DbContext and reused. It is null if GetControlDBConnection failed;
        /// OpenConnection then throws, and the settings methods log that error.
        /// </summary>
        private SQLiteConnection con;// database connection

        public DbContext()
        {
            con = GetControlDBConnection();
        }
        /// <summary>
        /// A missing file is created with New=true and given its table at once; CreateDBStructure
        /// opens and closes the connection to do this. The folder itself must already exist, since
        /// SQLite does not create directories.
        /// </summary>
        public SQLiteConnection GetControlDBConnection()
        {
            try
            {
                var databaseFile = getLocalPath() + "\\settings.data";
                if (!System.IO.File.Exists(databaseFile))
                {
                    var conn = new SQLiteConnection("Data Source=" + databaseFile + ";Version=3;New=true;Compress=True");
                    CreateDBStructure(conn);
                    return conn;
                }
                else
                {
                    ClientStatus.UpdateLogs("Creating DataConnection", "Data Source=" + databaseFile + ";Version=3;New=false;Compress=True");
                    return new SQLiteConnection("Data Source=" + databaseFile + ";Version=3;New=false;Compress=True");
                }
            }
            catch (Exception dex)
            {
                ClientStatus.UpdateErrorLog("Error in DataAccess", dex.Message);
                return null;
            }
        }

        /// <summary>
        /// Has no null check, unlike CloseConnection; each caller wraps it in try/finally.
        /// </summary>
        public void OpenConnection()
        {
            con.Open();
        }

        public void CloseConnection()
        {
            if (con != null)
                con.Close();
        }
        /// <summary>
        /// Reads only the first row returned. With no row, id is set to -1 so a caller can tell
        /// nothing is stored yet; on error the object keeps its defaults.
        /// </summary>
        public ProxySetting ReadSettings()
        {
            ProxySetting proxySettings = new ProxySetting();
            
            try
            {
                OpenConnection();
                SQLiteCommand cmd = con.CreateCommand();

                cmd.CommandText = "Select * from ProxySettings";
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        proxySettings.id = Convert.ToInt32(reader["id"].ToString());
                        // isProxyEnabled is a TEXT column. Only the value "1" counts as enabled;
                        // anything else, including null, counts as disabled.
                        if (reader["isProxyEnabled"].ToString() == "1")
                        {
                            proxySettings.isProxyEnabled = true;
                        }
                        else
                        {
                            proxySettings.isProxyEnabled = false;
                        }
                        proxySettings.loginName = reader["loginName"].ToString();
                        proxySettings.proxyServer = reader["proxyServer"].ToString();
                        proxySettings.proxyPort = reader["proxyPort"].ToString();
                        proxySettings.password = reader["password"].ToString();
                    }
                    else
                        proxySettings.id = -1;
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in ReadSettings", ex.Message);
            }
            finally
            {
                CloseConnection();
            }
            return proxySettings;
        }

        /// <summary>
        /// Rows are matched by id, so a settings object carrying id -1 from ReadSettings updates
        /// nothing.
        /// </summary>
        public void UpdateSettings(ProxySetting settings)
        {
            try
            {

                OpenConnection();
                SQLiteCommand cmd = new SQLiteCommand("UPDATE [ProxySettings] SET isProxyEnabled=@isProxyEnabled, proxyServer=@proxyServer, proxyPort=@proxyPort, loginName=@loginName, password=@password WHERE id = @id", con);

                cmd.Parameters.AddWithValue("@proxyPort", settings.proxyPort);
                cmd.Parameters.AddWithValue("@password", settings.password);
                cmd.Parameters.AddWithValue("@proxyServer", settings.proxyServer);
                cmd.Parameters.AddWithValue("@loginName", settings.loginName);
                cmd.Parameters.AddWithValue("@isProxyEnabled", settings.isProxyEnabled);
                
                cmd.Parameters.AddWithValue("@id", settings.id);

                cmd.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Updating DALSettings", ex.Message);
            }
            finally
            {
                CloseConnection();
            }
        }    

        /// <summary>
        /// CREATE TABLE IF NOT EXISTS makes a repeated call harmless. The column names differ in
        /// case from those used in the queries, which SQLite accepts because identifiers are
        /// case-insensitive.
        /// </summary>
        private void CreateDBStructure(SQLiteConnection conn)
        {
            try
            {
                string createPlanSql = "CREATE TABLE IF NOT EXISTS ProxySettings (ID INTEGER PRIMARY KEY AUTOINCREMENT,isProxyEnabled TEXT,ProxyServer TEXT,ProxyPort TEXT,LoginName TEXT,Password TEXT)";
                conn.Open();
                SQLiteCommand createPlanCommand = new SQLiteCommand(createPlanSql, conn);
                createPlanCommand.ExecuteNonQuery();
                conn.Close();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in CreateDBStructure", ex.Message);
            }
        }  

        /// <summary>
        /// ID is omitted so SQLite assigns it through AUTOINCREMENT. Repeated calls add further
        /// rows, while ReadSettings only looks at the first one returned.
        /// </summary>
        public void InsertSettings(ProxySetting settings)
        {
            try
            {
                OpenConnection();
                SQLiteCommand cmd = con.CreateCommand();
                cmd.CommandText = "Insert into [ProxySettings] (isProxyEnabled,ProxyServer,ProxyPort,LoginName,Password) VALUES (@isProxyEnabled, @proxyServer,@proxyPort,@loginName,@password)";
                cmd.Parameters.AddWithValue("@proxyPort", settings.proxyPort);
                cmd.Parameters.AddWithValue("@password", settings.password);
                cmd.Parameters.AddWithValue("@proxyServer", settings.proxyServer);
                cmd.Parameters.AddWithValue("@loginName", settings.loginName);
                cmd.Parameters.AddWithValue("@isProxyEnabled", settings.isProxyEnabled);

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in InsertSettings", ex.Message);
            }
            finally
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// Path.Combine adds a separator only when needed, so filepaths may end with or without
        /// one.
        /// </summary>
        public string getLocalPath()
        {
            return System.IO.Path.Combine(ClientStatus.filepaths, "ClientConfiguration");
        }
    }
}
