using Cubic.CombinQuotationWindow.Models;
using System.Collections.Generic;

namespace Cubic.CombinQuotationWindow
{
    /// <summary>
    /// 数据服务接口
    /// </summary>
    interface IDataService
    {
        /// <summary>
        /// 获取所有组合
        /// </summary>
        /// <returns></returns>
        IEnumerable<Combo> GetCombos();

        /// <summary>
        /// 尝试删除组合。删除失败返回错误信息
        /// </summary>
        /// <param name="combo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        bool TryDeleteCombo(Combo combo, out string errorMessage);

        /// <summary>
        /// 尝试添加组合
        /// </summary>
        /// <param name="comboToAdd"></param>
        /// <returns></returns>
        bool TryAddCombo(ComboForAddOrModify comboToAdd, out Combo combo, out string errorMessage);

        /// <summary>
        /// 尝试修改组合
        /// </summary>
        /// <param name="oldCombo"></param>
        /// <param name="newCombo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        bool TryModifyCombo(Combo oldCombo, ComboForAddOrModify newCombo, out string errorMessage);
    }
}
