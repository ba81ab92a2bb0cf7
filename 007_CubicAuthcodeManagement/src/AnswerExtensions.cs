using Protocol;

namespace Cubic.AuthcodeManagement
{
    /// <summary>An answer has failed when it carries an error code other than SUCCESS.</summary>
    internal static class AnswerExtensions
    {
        public static bool HasFailed(this IBusinessMessage ans)
        {
            return ans.ErrorMessage != null && ans.ErrorMessage.ErrCode != ErrorMessages.SUCCESS;
        }
    }
}
