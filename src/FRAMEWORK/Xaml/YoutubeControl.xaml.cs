/*
 * Shows one YouTube video as a clickable tile with its title, a link caption and a thumbnail. The
 * constructor only stores the ID, title and brush. The Loaded handler fills the texts, applies
 * colours and shadows from the extended settings, and loads the thumbnail. A mouse click opens the
 * video's watch page.
 */
using DorsaVio.Functions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

namespace FRAMEWORK.Xaml {

    public partial class YouTubeControl : UserControl {

        #region Variables

        private string __id;
        private string __title;
        /// <summary>
        /// The brush passed in is shared, not cloned. MessageBox passes its message text brush
        /// here.
        /// </summary>
        private Brush __textColor;

        #endregion

        #region YouTubeControl

        public YouTubeControl(string id, string title, Brush textColor) {
            this.InitializeComponent();
            this.__id = id;
            this.__title = title;
            this.__textColor = textColor;
        }


        #endregion

        #region UserControl_Loaded

        /// <summary>
        /// If the ID or title is empty, the tile stays empty. Any exception is swallowed, so a
        /// partly filled tile may remain.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(this.__id) && !string.IsNullOrEmpty(this.__title)) {
                    this.TextBlockTitle.Text = this.__title;
                    this.TextBlockLink.Text = RunTime._languageManager._getText("WeiterZuYouTube");
                    // The given brush applies first. The extended settings below can then override
                    // it.
                    if (this.__textColor != null) {
                        this.TextBlockLink.Foreground = this.__textColor;
                        this.TextBlockTitle.Foreground = this.__textColor;
                    }
                    // Either flag switches both texts to a configured colour. The font-family flag
                    // takes the label colour instead of the foreground colour.
                    if (RunTime._configManager.__extendSettingsEnabled || RunTime._configManager.__extendSettingsEnableFontFamily) {
                        SolidColorBrush textBrush = new SolidColorBrush(SkinControlsHelper._getColor(RunTime._configManager.__extendSettingsForegroundColor));
                        if (RunTime._configManager.__extendSettingsEnableFontFamily) {
                            textBrush = new SolidColorBrush(SkinControlsHelper._getColor(RunTime._configManager.__extendSettingsFontColorLabel));
                        }
                        this.TextBlockTitle.Foreground = textBrush;
                        if (!RunTime._configManager.__extendSettingsDisableShadows) {
                            // A drop shadow's colour is set to the inverse of the text colour, and
                            // any other effect type is left unchanged. When shadows are disabled,
                            // the effect is removed.
                            if (this.TextBlockTitle.Effect != null && this.TextBlockTitle.Effect.GetType() == typeof(System.Windows.Media.Effects.DropShadowEffect)) {
                                ((System.Windows.Media.Effects.DropShadowEffect)this.TextBlockTitle.Effect).Color = SkinControlsHelper._invertColor(((System.Windows.Media.SolidColorBrush)this.TextBlockTitle.Foreground).Color).Color;
                            }
                        } else {
                            this.TextBlockTitle.Effect = null;
                        }
                        this.TextBlockLink.Foreground = textBrush;
                        if (!RunTime._configManager.__extendSettingsDisableShadows) {
                            if (this.TextBlockLink.Effect != null && this.TextBlockLink.Effect.GetType() == typeof(System.Windows.Media.Effects.DropShadowEffect)) {
                                ((System.Windows.Media.Effects.DropShadowEffect)this.TextBlockLink.Effect).Color = SkinControlsHelper._invertColor(((System.Windows.Media.SolidColorBrush)this.TextBlockLink.Foreground).Color).Color;
                            }
                        } else {
                            this.TextBlockLink.Effect = null;
                        }
                    }
                    // The thumbnail URL is built from the video ID. _bitmapImageFromUrl is also
                    // given a local .png path named after the ID in the images folder.
                    string imgUrlPath = "https://img.youtube.com/vi/" + this.__id + "/0.jpg";
                    string imgLocalPath = System.IO.Path.Combine(RunTime.__applicationPathImages, this.__id + ".png");
                    this.ImageYouTube.ImageSource = ImageFunctions._bitmapImageFromUrl(imgUrlPath, imgLocalPath);
                }
            } catch {

            }
        }

        #endregion

        #region UserControl_MouseUp

        /// <summary>
        /// A mouse-up anywhere on the tile opens the watch page, as long as an ID is set.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e) {
            if (!string.IsNullOrEmpty(this.__id)) {
                SystemFunctionsHelper._execute("https://www.youtube.com/watch?v=" + this.__id);
            }
        }

        #endregion

    }

}
