/*
 * Holds the state of one logged-in user: a user database pool, configuration paths, login details
 * and per-instrument amount limits. Certificate, menus and products are loaded on first read and
 * then cached. The first access to MenuInfos therefore sends a server request, and the first
 * access to Products calls ProductInfo.GetProducts. Dispose releases only the user database pool.
 */
using System;
using System.Collections.Generic;
using Protocol;
using Cubic.Connection;

using DataTable = System.Data.DataTable;
using DataRow = System.Data.DataRow;
using Cubic.GlobalInfo.DBModels;
using Cubic.GlobalInfo.EntityClass;
using QuadeRia.Common.Database;
using QuadeRia.Common;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Collections.ObjectModel;

namespace Cubic.GlobalInfo
{
    public class UserContext : IDisposable
    {
        public DBConnectionPool UserDB { get; set; }
        public string UserConfigPath = "";

        public string DiyWindowsPath = "";
        public ObservableCollection<string> DiyWindowNames = new ObservableCollection<string>();

        public X509Certificate2 UserCertificate
        {
            get
            {
                // Loaded on first read. If the loader returns null, the next read tries again.
                if (_UserCertificat == null)
                {
                    _UserCertificat = GlobalInfo.UserCertificate.GetUserCertificate(string.Empty);
                }
                return _UserCertificat;
            }
        }
        private X509Certificate2 _UserCertificat;

        public IEnumerable<SysMenuItem> MenuInfos 
        { 
            get
            {
                // GetProductMenus never returns null, so after the first read this context keeps
                // the same menu list, even if it came back empty.
                if (_Menus == null)
                {
                    _Menus = SysMenuItem.GetProductMenus();
                }
                return _Menus;
            }
        }
        private List<SysMenuItem> _Menus;

        public IEnumerable<ProductInfo> Products
        {
            get
            {
                // Same lazy pattern. A null from ProductInfo.GetProducts leaves the cache empty,
                // so the next read calls it again.
                if (_Products == null)
                {
                    _Products = ProductInfo.GetProducts();
                }
                return _Products;
            }
        }
        private List<ProductInfo> _Products;

        #region 账户信息
        public string AuthCode { get; set; }

        #region 系统用户信息
        public string LoginID { get; set; }
        public string LoginPwd { get; set; }
        public string PreReserveMsg { get; set; }
        public string LastLoginIP { get; set; }
        public DateTime? LastLoginDate { get; set; }
        public string LastLoginFailIP { get; set; }
        public DateTime? LastLoginFailTime { get; set; }
        public int LoginErrorCount { get; set; }
        public short ClientType { get; set; }
        public readonly List<GrantMarketInfo> GrantMarkets = new List<GrantMarketInfo>();
        public short AcctIDNum { get; set; }
        public short AcctGroupNum { get; set; }
        public char PermitFlag
        {
            get
            {
                return permitFlag;
            }
            set
            {
                if (permitFlag != value)
                {
                    permitFlag = value;
                }
            }
        }
        #endregion

        private char permitFlag = 'N';
        #endregion

        /// <summary>
        /// Each UserContext gets its own set of amount settings, created once and never replaced
        /// because the field is readonly.
        /// </summary>
        public readonly CommonAmountSetting CommonAmountSetting = new CommonAmountSetting();
        

        public void Dispose()
        {
            // Setting UserDB to null after disposing it makes a second Dispose call do nothing.
            if (UserDB != null)
            {
                UserDB.Dispose();
                UserDB = null;
            }
        }

        public UserContext()
        {

        }
    }
}
