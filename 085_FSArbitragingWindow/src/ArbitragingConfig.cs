using System.ComponentModel;
using ClientPlatformInterfaceBase;
namespace FSArbitragingWindow
{
    /// <summary>
    /// 套利配置设置
    /// </summary>
    public class ArbitragingConfig : AppConfigRoot
    {
        #region 价格档位
        /// <summary>
        /// 매수 주식 가격 단계 AT/EB/LP/JT/N1/N2/N3/N4/N5
        /// </summary>
        [DefaultValue("AT")]
        public string SBuyPriceStrategy
        {
            get;
            set;
        }
        /// <summary>
        /// 매수 선물 가격 단계 AT/EB/LP/JT/N1/N2/N3/N4/N5
        /// </summary>
        [DefaultValue("AT")]
        public string FBuyPriceStrategy
        {
            get;
            set;
        }
        /// <summary>
        /// 매도 주식 가격 단계 AT/EB/LP/JT/N1/N2/N3/N4/N5
        /// </summary>
        [DefaultValue("AT")]
        public string SSellPriceStrategy { get; set; }
        /// <summary>
        /// 매도 선물 가격 단계 AT/EB/LP/JT/N1/N2/N3/N4/N5
        /// </summary>
        [DefaultValue("AT")]
        public string FSellPriceStrategy { get; set; }

        #endregion
        #region 체결 타임아웃
        /// <summary>
        /// 주식 매수 체결 타임아웃
        /// </summary>
        [DefaultValue(5)]
        public int SBuyWithdrawInterval
        {
            get;
            set;
        }
        /// <summary>
        /// 주식 매도 체결 타임아웃
        /// </summary>
        [DefaultValue(5)]
        public int SSellWithdrawInterval
        {
            get;
            set;
        }
        /// <summary>
        /// 선물 매수 체결 타임아웃
        /// </summary>
        [DefaultValue(2)]
        public int FBuyWithdrawInterval { get; set; }
        /// <summary>
        /// 선물 매도 체결 타임아웃
        /// </summary>
        [DefaultValue(2)]
        public int FSellWithdrawInterval { get; set; }

        #endregion
        #region 미체결 스위치
        /// <summary>
        /// false:미체결 완료 취소 true : 계속 미체결 취소
        /// </summary>
        [DefaultValue(true)]
        public bool IsUnCompleted { get; set; }
        #endregion
        #region 주문 설정

        /// <summary>
        /// 주식 매수 주문
        /// </summary>
        [DefaultValue(false)]
        public bool SBuyAutoFill
        {
            get;
            set;
        }

        /// <summary>
        /// 주식 매도 주문
        /// </summary>
        [DefaultValue(false)]
        public bool SSellAutoFill
        {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool FBuyAutoFill
        {
            get;
            set;
        }

        [DefaultValue(false)]
        public bool FSellAutoFill
        {
            get;
            set;
        }
        #endregion
        #region 기타
        public double FHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Stores the selected combo as a string.
        /// </summary>
        public string ComboIndex { get; set; }
        #endregion


        public ArbitragingSetting ArbitragingSetting
        {
            get;
            set;
        }
    }
}
