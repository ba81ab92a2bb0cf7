/*
 * Derives a chart panel's vertical grid from its pixel size. The constructor stores the geometry
 * and immediately computes an even number of segments, their rounded height and the midpoint. The
 * price-scaling properties are left for callers to set.
 */
namespace Cubic.TrendAnalysis.DataInfos
{
    using System;

    public class CurveInfo:DInfo
    {
        #region "ctor"
        /// <summary>
        /// InitInfo runs last because it reads Height, so the geometry must be assigned first.
        /// </summary>
        public CurveInfo(double width,double height,double left,double right,double xaxiswidth) 
        {
           
            this.Width=width;
            this.Height=height;
            this.Left=left;
            this.Right=right;
            this.XAxisWidth=xaxiswidth;
            this.InitInfo();
        }
        #endregion
        #region "Properties"
        public double Width { get; private set; }
        public double Height { get; private set;}
        public double Left { get; private set;}
        public double Right { get; private set;}
        #endregion
        #region "init Info method"
        
        /// <summary>
        /// Aims for segments about 40 pixels high and forces an even count. For Height 130,
        /// round(3.25) gives 3, which is odd at 43.3 pixels per segment, so the count becomes 4.
        /// </summary>
        public void InitInfo() 
        {
            this.SegCount=(int)Math.Round((Height/ 40d),0);
            if (SegCount %2 ==1) 
            {
               var h= this.Height/this.SegCount;
                if (h>20) 
                {
                    SegCount=SegCount+1;
                }
                else 
                {
                    SegCount=SegCount-1;
                }
            }
            // Math.Round rounds halves to even, so 130/4 = 32.5 gives 32 and ValidHeight is 128,
            // not the full Height. Midpoint still uses the full Height and gives 65.
            this.SegHeight=(int)Math.Round(this.Height/this.SegCount);
            this.ValidHeight =(this.SegCount*this.SegHeight);
            this.Midpoint=(int)(this.Height/2);
        }
        #endregion

        #region "properties"
        public int SegCount { get; private set; }
        public int SegHeight { get; private set; }
        public int ValidHeight { get; private set; }
        public int Midpoint { get; private set; }
        public double XAxisWidth { get; private set; }
        public double DiffPrice { get; set; }//最 高价-最低价
        public double PointOfPrice { get; set;}//商品每一格为省价点数
        public double PriceOfPoint { get; set; }//每省点的价格
        public double MidPrice { get; set; }//昨日收市价或行情中指定的中间位置的数值
        public double OpenPrice { get; set; }
        public int MinutePerday { get; set; }
        public double Perwidth { get; set; }
       
        #endregion
    }
}
