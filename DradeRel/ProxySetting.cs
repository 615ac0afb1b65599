/*
 * Holds a proxy configuration (id, server, port, login name, password and an enabled flag) and
 * fills it from a settings record read through DbContext. PopulateSettings copies the record that
 * ReadSettings returns onto this instance. GetLocalPath asks DbContext for a local path. Both
 * methods catch any exception, log its message through ClientStatus and do not rethrow.
 */
using System;


namespace DradeRel
{
   public class ProxySetting
    {

        private int _id;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        private string _proxyserver;
        public string proxyServer
        {
            set { _proxyserver = value; }
            get { return _proxyserver; }
        }
        /// <summary>
        /// The port is kept as text and is neither parsed nor range-checked here.
        /// </summary>
        private string _proxyport;
        public string proxyPort
        {
            set { _proxyport = value; }
            get { return _proxyport; }
        }
        private string _loginName;
        public string loginName
        {
            set { _loginName = value; }
            get { return _loginName; }
        }
        private string _password;
        public string password
        {
            set { _password = value; }
            get { return _password; }
        }
        private bool _isproxyenabled;
        public bool isProxyEnabled
        {
            set { _isproxyenabled = value; }
            get { return _isproxyenabled; }
        }

        /// <summary>
        /// If ReadSettings throws or returns null, the error is logged before any field is
        /// assigned, so this instance keeps its previous values.
        /// </summary>
        public void PopulateSettings()
        {
            try
            {
                DbContext dbContext = new DbContext();
                ProxySetting proxysettingDTO = dbContext.ReadSettings();
                this.id = proxysettingDTO.id;
                this.isProxyEnabled = proxysettingDTO.isProxyEnabled;
                this.proxyServer = proxysettingDTO.proxyServer;
                this.proxyPort = proxysettingDTO.proxyPort;
                this.loginName = proxysettingDTO.loginName;
                this.password = proxysettingDTO.password;
            }
            catch (Exception exp)
            {
                ClientStatus.UpdateErrorLog("Error in PopulateSettings", exp.Message);
            }
        }

        public string GetLocalPath()
        {
            try
            {
                DbContext dbContext = new DbContext();
                // Each call opens a new DbContext and does not reuse the one from
                // PopulateSettings.
                return dbContext.getLocalPath();
            }
            catch (Exception exp)
            {
                ClientStatus.UpdateErrorLog("Error in ProxySettings", exp.Message);
                // Callers get an empty string on failure, so they can tell it from a real empty
                // path only through the error log.
                return "";
            }
        }

    }
}
