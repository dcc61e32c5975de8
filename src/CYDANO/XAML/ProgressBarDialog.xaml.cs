using System.Windows;

namespace CYDANO.XAML {

    #region ProgressBarDialog

    /// <summary>
    /// A small non-modal window with a title, a message, a state text and a progress bar; each
    /// value shows as soon as it is set, so the caller can update the open dialog.
    /// </summary>
    public partial class ProgressBarDialog : Window {

        #region Variables

        public string __title {
            get { return this.TextBlockTitle.Text; }
            set { this.Title = value; this.TextBlockTitle.Text = value; }
        }

        public string __message {
            get { return this.TextBlockMessage.Text; }
            set { this.TextBlockMessage.Text = value; }
        }

        public string __stateText {
            get { return this.TextBlockState.Text; }
            set { this.TextBlockState.Text = value; }
        }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public int __stateValue {
            get { return (int)this.ProgressBarState.Value; }
            set { this.ProgressBarState.Value = value; }
        }

        #endregion

        #region ProgressBarDialog

        public ProgressBarDialog() {
            this.InitializeComponent();
        }

        #endregion

    }

    #endregion

}
