/*
 * Declares a disposable item that carries a settable item name.
 */
using System;

namespace Cubic.WeightGroupOrderWindow
{
    public interface IControlTemplateItem : IDisposable
    {
        string ItemName { get; set; }
    }
}
