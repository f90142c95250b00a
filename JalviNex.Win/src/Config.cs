using System.Windows;
using JalviNex.Core;
using Caliburn.Micro;

namespace JalviNex.Win
{
    /// <summary>
    /// Configurable constants.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Size of the board in absence of a program size declaration.
        /// </summary>
        public static readonly JalviNex.Core.Point PredefinedBoardSize = new JalviNex.Core.Point(20, 20);
    }
}
