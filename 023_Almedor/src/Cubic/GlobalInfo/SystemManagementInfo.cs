/*
 * Holds one notice's text, source type, time span, title, parameter type, serial number and
 * checked state as properties for data binding. Each property is backed by a private field and
 * reports changes through OnPropertyChanged, which it inherits from NotifyObjectBase.
 */
using QuadeRia.Common;
using QuadeRia.Common.Helpers;

namespace Cubic.GlobalInfo
{
    /// <summary>
    /// Notice record for binding; each setter raises PropertyChanged only when the value actually
    /// changes.
    /// </summary>
    public class SystemManagementInfo : NotifyObjectBase
    {
        /// <summary>
        /// Leaves every field at its default: strings are null, numbers are 0, and IsChecked is
        /// true from its initializer.
        /// </summary>
        public SystemManagementInfo()
        {

        }

        public string NoticeSectionText
        {
            set
            {
                // The string != operator compares contents, so assigning an equal string raises no
                // event. Switching between null and an empty string does count as a change.
                if (noticeSectionText != value)
                {
                    noticeSectionText = value;
                    // nameof ties the reported name to the property, so renaming the property
                    // cannot leave bindings listening for an old name.
                    OnPropertyChanged(nameof(NoticeSectionText));
                }
            }
            get { return noticeSectionText; }
        }

        public int NoticeSourcetype
        {
            set
            {
                if (noticeSourcetype != value)
                {
                    noticeSourcetype = value;
                    OnPropertyChanged(nameof(NoticeSourcetype));
                }
            }
            get { return noticeSourcetype; }
        }

        /// <summary>
        /// BeginTime and EndTime are kept as raw longs exactly as received.
        /// </summary>
        public long BeginTime
        {
            set
            {
                if (beginTime != value)
                {
                    beginTime = value;
                    OnPropertyChanged(nameof(BeginTime));
                }
            }
            get { return beginTime; }
        }

        public long EndTime
        {
            set
            {
                // No order between BeginTime and EndTime is enforced here; each value is stored as
                // given.
                if (endTime != value)
                {
                    endTime = value;
                    OnPropertyChanged(nameof(EndTime));
                }
            }
            get { return endTime; }
        }

        public string NoticeTitle
        {
            set
            {
                if (noticeTitle != value)
                {
                    noticeTitle = value;
                    OnPropertyChanged(nameof(NoticeTitle));
                }
            }
            get { return noticeTitle; }
        }

        public string ParaType
        {
            set
            {
                if (paraType != value)
                {
                    paraType = value;
                    OnPropertyChanged(nameof(ParaType));
                }
            }
            get { return paraType; }
        }

        public long SerialNo
        {
            set
            {
                if (serialNo != value)
                {
                    serialNo = value;
                    OnPropertyChanged(nameof(SerialNo));
                }
            }
            get { return serialNo; }
        }

        /// <summary>
        /// New notices start checked.
        /// </summary>
        private bool isChecked = true;

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }

        #region 字段
        /// <summary>
        /// Writing these fields directly skips the change check and the event, so code inside the
        /// class must assign through the properties to keep bindings current.
        /// </summary>
        string noticeSectionText;
        int noticeSourcetype;
        long beginTime;
        long endTime;
        string noticeTitle;
        string paraType;
        long serialNo;
        #endregion
    }
}
