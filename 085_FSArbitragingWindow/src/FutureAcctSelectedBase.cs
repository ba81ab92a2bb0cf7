/*
 * Groups a list of FSArbAccount items under a display string; the list starts empty, not null, but
 * its public setter can replace it.
 */
namespace FSArbitragingWindow
{
    using System.Collections.Generic;

    public class FutureAcctSelectedBase
    {
        public string DisPlayContent { get; set; }

        public List<FSArbAccount> Accounts { get; set; }

        public FutureAcctSelectedBase()
        {
            this.Accounts = new List<FSArbAccount>();
        }
    }
}
