/*
 * Observable state for the update progress window: the width of the bar, the left offset and text
 * of its percentage label, and two single-character flags. Each setter stores the value and then
 * raises PropertyChanged through MvvmLight's ObservableObject so that bound views refresh. No
 * setter checks ranges or whether the value actually changed.
 */
using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;
using System.Windows;

namespace UpdateProgram.ToolModel.QuickShare
{
    public class UpdateProcessModel : ObservableObject
    {
        private double processBarWidth;

        public double ProcessBarWidth
        {
            get { return processBarWidth; }
            set
            {
                processBarWidth = value;
                // With the lambda form, MvvmLight reads the property name from the expression, so
                // renaming the property keeps the notification in step.
                RaisePropertyChanged(() => ProcessBarWidth);
            }
        }

        private double processNumberLeft;

        public double ProcessNumberLeft
        {
            get { return processNumberLeft; }
            set
            {
                processNumberLeft = value;
                RaisePropertyChanged(() => ProcessNumberLeft);
            }

        }

        private string processNumber;

        public string ProcessNumber
        {
            get { return processNumber; }
            set
            {
                processNumber = value;
                RaisePropertyChanged(() => ProcessNumber);
            }
        }

        private char hideWin = 'y';

        public char HideWin
        {
            get { return 'y'; }
            set
            {
                hideWin = value;
                RaisePropertyChanged(() => HideWin);

            }
        }



        private char cancelUpdate = 'n';

        public char CancelUpdate
        {
            get { return 'n'; }
            set
            {
                cancelUpdate = value;
                RaisePropertyChanged(() => CancelUpdate);

            }
        }

    }
}
