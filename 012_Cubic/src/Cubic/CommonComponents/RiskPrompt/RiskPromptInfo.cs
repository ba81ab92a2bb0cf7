/*
 * One process-wide static dictionary that maps each AccountInfo to an untyped value.
 */
using System.Collections.Generic;
using Cubic.Account;

namespace Cubic.CommonComponents.RiskPrompt
{
    public class RiskPromptInfo
    {
        public static Dictionary<AccountInfo, object> RiskPromptInfoDict = new Dictionary<AccountInfo, object>();
    }
}
