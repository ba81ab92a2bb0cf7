/*
 * Checks a numeric matrix's shape, rejecting it when wider than tall and cutting a taller one down
 * to its leading square block; also declares enums for option direction and buy/sell side.
 */
using System;

namespace StockCalc
{
    /// <summary>
    /// 数据助手类，用于验证数据导入，整理数据格式
    /// </summary>
    public class DataAssistant
    {
        /// <summary>
        /// A square input is returned as is, otherwise a new square copy of its top rows; a 5x3
        /// matrix yields rows 0 to 2.
        /// </summary>
        public static Double[,] CheckData(Double[,] data)
        {
            //保存传入数据矩阵的值
            int row = data.GetLength(0);
            int column = data.GetLength(1);
            /******************这是简单的检查***************************/
            //当列比行要大的时候，就是数据溢出状态
            if (column > row)
            {
                // A 2x3 matrix, for example, fails here.
                throw (new Exception("数据溢出"));
            }
            //当前数据为，列和行想同时，就可以直接返回了
            if (row == column)
            {
                return data;
            }
            //当前数据为，列和行，有差异，那么就需要整理数据列表
            else 
            {
                //初始化一个矩阵,初始值为0
                Double[,] arrayValue = new Double[column, column];
                for (int i = 0; i < column; i++)
                {
                    for (int j = 0; j < column; j++)
                    {
                        arrayValue[i, j] = data[i, j];
                    }
                }
                return arrayValue;
            }
        }
    }

    #region 枚举
    /// <summary>
    /// 看涨/看跌
    /// </summary>
    public enum OptionType : int
    {
        /// <summary>
        /// Call and Put hold +1 and -1.
        /// </summary>
        Call = 1,
        Put = -1
    }
    /// <summary>
    /// 开仓/平仓
    /// </summary>
    public enum BSType:int
    {
        /// <summary>
        /// Buy and Sell take the defaults 0 and 1.
        /// </summary>
        Buy,
        Sell
    }
    #endregion
}
