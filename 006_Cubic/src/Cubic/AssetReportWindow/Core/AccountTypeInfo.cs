/*
 * Defines a fixed set of account types, each with a one-letter code, a sequence number, a display
 * type name and the label used for the account's total-asset figure. Instances are built only in
 * the static constructor because the constructor is private.
 */
using QuadeRia.Common.Core;
using Cubic.Account;

namespace Cubic.AssetReportWindow.Core
{
    public sealed class AccountTypeInfo : FlagBase<char, AccountTypeInfo>
    {
        public static readonly AccountTypeInfo AllAccount;
        public static readonly AccountTypeInfo SAccount;
        public static readonly AccountTypeInfo FAccount;
        public static readonly AccountTypeInfo CAccount;
        public static readonly AccountTypeInfo OAccount;

        public string TypeName { get; private set; }

        public string TotalAssetName { get; private set; }

        static AccountTypeInfo()
        {
            // AllAccount and SAccount share sequence number 1 and the same total-asset label, so
            // they differ only in code and type name.
            AllAccount = new AccountTypeInfo('A', 1, "", "总资产");
            SAccount = new AccountTypeInfo('S', 1, "现货", "总资产");
            FAccount = new AccountTypeInfo('F', 2, "期货", "总权益");
            CAccount = new AccountTypeInfo('C', 3, "信用", "总资产");
            OAccount = new AccountTypeInfo('O', 4, "期权", "总权益");
            Initialize(null);
        }

        private AccountTypeInfo(char value, int sn, string typeName, string totalAssetName) : base(value, sn) { TypeName = typeName; TotalAssetName = totalAssetName; }
    }
}
