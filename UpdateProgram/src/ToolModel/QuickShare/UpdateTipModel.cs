/*
 * Observable data for the update prompt: a yes character value, a no character value, and the name
 * of the application being updated.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using System;

namespace UpdateProgram.ToolModel.QuickShare
{
    public class UpdateTipModel : ObservableObject
    {

        private char tipYes = 'y';

        public char TipYes
        {
            get { return 'y'; }
            set
            {
                tipYes = value;
                RaisePropertyChanged(() => TipYes);
            }
        }

        private char tipNo = 'n';

        public char TipNo
        {
            get { return 'n'; }
            set
            {
                tipNo = value;
                RaisePropertyChanged(() => TipNo);
            }
        }
        /// <summary>
        /// A plain auto-property: setting it raises no change notification, so a bound view only
        /// sees the value it read first.
        /// </summary>
        public String UpdateAppName { get; set; }
    }
}
