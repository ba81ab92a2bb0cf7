namespace Cubic
{
    /// <summary>
    /// Client kinds of UserContext.ClientType (QRYLoginInfoANS.ClientType). 4 is the kind that
    /// 005 and FirstLogonPage3 single out (edits every account, sees the option text); the
    /// institution (PB) version opens the PB account manager.
    /// </summary>
    public enum ClientType : short
    {
        InstitutionType = 4,
    }

    /// <summary>
    /// ClientType values for which the logon window logs the fund accounts in without showing
    /// the account window: SKIP4 (kind 4) when the setting IsAutoLoginAcctId is 'Y', WEB_STOCK always.
    /// </summary>
    public enum QryClientTypeEnumType : short
    {
        SKIP4 = 4,
        WEB_STOCK = 5,
    }
}
