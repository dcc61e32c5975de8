using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace CYDANO.XAML {

    #region MessageBoxConfirm

    /// <summary>
    /// The MessageBox with a text box under the message that holds __confirmText; OK puts the
    /// box's text back into __confirmText.
    /// </summary>
    public class MessageBoxConfirm : MessageBox {

        #region Variables

        public string __confirmText;

        private readonly TextBox TextBoxConfirm = new TextBox() { Margin = new Thickness(5) };

        #endregion

        #region MessageBoxConfirm

        /// <summary>
        /// The text box takes the error row, which the MessageBox collapses when it has no error
        /// text; it is shown again after the MessageBox has loaded.
        /// </summary>
        public MessageBoxConfirm() {
            Grid.SetRow(this.TextBoxConfirm, 2);
            Grid.SetColumn(this.TextBoxConfirm, 0);
            this.GridEMailOptions.Children.Add(this.TextBoxConfirm);
            this.Loaded += delegate {
                this.TextBlockError.Visibility = Visibility.Collapsed;
                this.RowDefinitionError.Height = GridLength.Auto;
                this.TextBoxConfirm.Text = this.__confirmText ?? "";
                this.TextBoxConfirm.Focus();
            };
        }

        #endregion

        #region OnClosing

        protected override void OnClosing(CancelEventArgs e) {
            if (this.DialogResult == true) {
                this.__confirmText = this.TextBoxConfirm.Text;
            }
            base.OnClosing(e);
        }

        #endregion

    }

    #endregion

}
