using System.Collections.Generic;
using Almedor.Account;

namespace Almedor.CommonComponents.RiskPrompt
{
    public class RiskPromptInfo
    {
        /// <summary>
        /// A static dictionary shared by every caller and keyed by AccountInfo instances. Nothing
        /// here guards it against concurrent access.
        /// </summary>
        public static Dictionary<AccountInfo, object> RiskPromptInfoDict = new Dictionary<AccountInfo, object>();
    }
}
