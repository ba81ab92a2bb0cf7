/*
 * Computes a volume panel's vertical grid the same way as the price panel: an even count of
 * roughly 40-pixel segments, their rounded height and the total height they cover. Scaling values
 * such as MaxValumn and ValueOfPoint are set by callers afterwards.
 */
namespace Cubic.TrendAnalysis.DataInfos
{
    using System;
    public class PillarInfo:DInfo
    {
        #region "ctor"
        /// <summary>
        /// The geometry is stored before InitInfo, which reads Height.
        /// </summary>
        public PillarInfo(double width, double height, double left, double right, double xaxiswidth) 
        {
            this.Width = width;
            this.Height = height;
            this.Left = left;
            this.Right = right;
            this.XAxisWidth = xaxiswidth;
            this.InitInfo();
        }
        #endregion

        #region "Properties"
        public double Width { get; private set; }
        public double Height { get; private set;}
        public double Left { get; private set;}
        public double Right { get; private set;}
        public double XAxisWidth { get; private set;}
        #endregion

        #region "init Info method"

       //目前量线图的体系不支持实际坐标与屏幕坐标的转换
        public void InitInfo() 
        {
            // For Height 200, round(5) gives 5, which is odd at 40 pixels per segment, so the
            // count rises to 6.
            this.SegCount=(int)Math.Round((this.Height/ 40d),0);
            if (this.SegCount %2 ==1) 
            {
               var h= this.Height/this.SegCount;
                if (h>20) 
                {
                    this.SegCount=this.SegCount+1;
                }
                else 
                {
                    this.SegCount=this.SegCount-1;
                }
            }
            // round(33.33) gives 33, so UsableHeight is 198 rather than 200. It has a public
            // setter and can be overwritten after this.
            this.SegHeight=(int)Math.Round(this.Height/this.SegCount);
            this.UsableHeight =(this.SegCount*this.SegHeight);
        }
        #endregion

        #region "properties"
        public int SegCount { get; private set; }
        public int SegHeight { get; private set; }
        public double Perwidth { get; set;}
        public double MaxValumn
        {
            get;
            set;
        }
        /// <summary>
        /// 面板的高度
        /// </summary>
        public int UsableHeight { get; set; }
        public double ValueOfPoint { get; set; }
        public double PointOfValue { get; set; }

        
        public int MinutePerday { get; set; }
        #endregion
    }

}
