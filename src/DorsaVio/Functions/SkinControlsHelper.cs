using System;
using System.Windows;
using System.Windows.Media;
using System.Linq;

namespace DorsaVio.Functions
{
	public static class SkinControlsHelper
	{
		/// <summary>
		/// Returns inverted Color from a specified brush
		/// </summary>
		/// <param name="color"></param>
		/// <returns></returns>
		public static SolidColorBrush _invertColor(System.Windows.Media.Color color)
		{
			// Each channel becomes 255 minus itself, and alpha is dropped to opaque. For example,
			// (10, 200, 255) becomes (245, 55, 0).
			return new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)~color.R, (byte)~color.G, (byte)~color.B));
		}

		public enum ColorMode
		{
			dark,
			light
		}

		public static ColorMode _getColorMode(System.Windows.Media.Color color)
		{
			// Weighted luminance on the 0..255 scale. Pure green gives 255 × 0.7152 ≈ 182, which
			// is light; pure blue gives ≈ 18, which is dark.
			double sum = color.R * 0.2126 + color.G * 0.7152 + color.B * 0.0722;

			if (sum < 127)
				return ColorMode.dark;
			return ColorMode.light;
		}

		/// <summary>
		/// Returns the Color structure of a System.Drawing Color.
		/// </summary>
		/// <param name="color">The System.Drawing Color.</param>
		/// <returns>The System.Windows.Media Color structure.</returns>
		public static System.Windows.Media.Color _getColor(System.Drawing.Color color)
		{
			return new System.Windows.Media.Color()
			{
				A = color.A,
				R = color.R,
				G = color.G,
				B = color.B
			};
		}
		/// <summary>
		/// Returns the Color structure of a System.Drawing Color.
		/// </summary>
		/// <param name="brush">The System.Windows.Media brush.</param>
		/// <returns>The System.Windows.Media Color structure.</returns>
		public static System.Windows.Media.Color _getColor(System.Windows.Media.Brush brush)
		{
			// Only an exact SolidColorBrush yields its colour. Gradients, other brushes and null
			// give opaque white.
			if (brush != null)
				if (brush.GetType() == typeof(SolidColorBrush))
					return ((SolidColorBrush)brush).Color;
			return new System.Windows.Media.Color()
			{
				A = Colors.White.A,
				R = Colors.White.R,
				G = Colors.White.G,
				B = Colors.White.B
			};
		}
		/// <summary>
		/// Returns the System.Windows.Media Color of a color text.
		/// </summary>
		/// <param name="color">The color text, as the overload with a default reads it.</param>
		/// <returns>The color; black when the text is blank or bad.</returns>
		public static System.Windows.Media.Color _getColor(string color)
		{
			return _getColor(color, Colors.Black);
		}
		/// <summary>
		/// Returns the Color structure of a RGBA Color.
		/// </summary>
		/// <param name="color">The System.Windows.Media color.</param>
		/// <returns>The RBGA color text.</returns>
		public static string _getRGBAColor(System.Windows.Media.Color color)
		{
			string R = color.R.ToString();
			string G = color.G.ToString();
			string B = color.B.ToString();
			string A = color.A.ToString();

			return $"rgba({R}, {G}, {B}, {A})";
		}
		/// <summary>
		/// Returns the Color structure of a System.Drawing Color.
		/// </summary>
		/// <param name="newColor">The System.Drawing Color.</param>
		/// <param name="defaultColor">The default System.Drawing Color to use.</param>
		/// <returns>The System.Drawing Color structure.</returns>
		public static System.Drawing.Color _getColor(string newColor, System.Drawing.Color defaultColor)
		{
			var resultColor = defaultColor;

			try
			{
				if (!string.IsNullOrEmpty(newColor))
				{
					newColor = newColor.Replace(";", ",");
					// Separators ";" and "," are treated alike. A list of 4 parts is read as
					// A,R,G,B, and a list of 3 as R,G,B.
					if (newColor.IndexOf(",") > 0 && newColor.Split(',').Length > 2)
					{
						resultColor = defaultColor;
						if (newColor.Split(',').Length == 4)
						{
							if (Validation._isNumeric(newColor.Split(',')[0]) && Validation._isNumeric(newColor.Split(',')[1]) && Validation._isNumeric(newColor.Split(',')[2]) && Validation._isNumeric(newColor.Split(',')[3]))
							{
								resultColor = System.Drawing.Color.FromArgb(Format._convertToInt(newColor.Split(',')[0]), Format._convertToInt(newColor.Split(',')[1]), Format._convertToInt(newColor.Split(',')[2]), Format._convertToInt(newColor.Split(',')[3]));
							}
						}
						else if (Validation._isNumeric(newColor.Split(',')[0]) && Validation._isNumeric(newColor.Split(',')[1]) && Validation._isNumeric(newColor.Split(',')[2]))
						{
							resultColor = System.Drawing.Color.FromArgb(Format._convertToInt(newColor.Split(',')[0]), Format._convertToInt(newColor.Split(',')[1]), Format._convertToInt(newColor.Split(',')[2]));
						}
					}
					else if (newColor.StartsWith("#"))
					{
						// A hex value with 6 digits (RRGGBB) is opaque; 8 digits are AARRGGBB.
						resultColor = System.Drawing.Color.FromArgb(int.Parse(newColor.Replace("#", ""), System.Globalization.NumberStyles.HexNumber));
						if (newColor.Replace("#", "").Length == 6)
							resultColor = System.Drawing.Color.FromArgb(255, resultColor);
					}
					else
					{
						// FromName does not throw for unknown names; those keep defaultColor.
						resultColor = System.Drawing.Color.FromName(newColor.Trim().ToLower());
						if (!resultColor.IsKnownColor)
							resultColor = defaultColor;
					}
				}
			}
			catch
			{
				resultColor = defaultColor;
			}

			return resultColor;
		}
		/// <summary>
		/// Returns the Color structure of a System.Windows.Media Color.
		/// </summary>
		/// <param name="color">The System.Windows.Media Color.</param>
		/// <param name="defaultColor">The default System.Windows.Media Color to use.</param>
		/// <returns>The System.Windows.Media Color structure.</returns>
		public static System.Windows.Media.Color _getColor(string color, System.Windows.Media.Color defaultColor)
		{
			var resultColor = defaultColor;

			try
			{
				if (!string.IsNullOrEmpty(color))
				{
					// Wrapper text is stripped so that "rgba(1,2,3,4)", "argb(...)" and "rgb(...)"
					// all reduce to a bare list of numbers.
					string newColor = color.Trim().ToLower();
					newColor = newColor.Replace("rgba(", "");
					newColor = newColor.Replace("argb(", "");
					newColor = newColor.Replace("rgb(", "");
					newColor = newColor.Replace(");", "");
					newColor = newColor.Replace(")", "");
					newColor = newColor.Replace(";", ",");
					if (newColor.IndexOf(",") > 0 && newColor.Split(',').Length > 2)
					{
						resultColor = defaultColor;
						if (newColor.Split(',').Length == 4)
						{
							if (Validation._isNumeric(newColor.Split(',')[0]) && Validation._isNumeric(newColor.Split(',')[1]) && Validation._isNumeric(newColor.Split(',')[2]) && Validation._isNumeric(newColor.Split(',')[3]))
							{
								// The prefix is checked on the original text because it was
								// stripped from newColor. rgba puts alpha last, so it is moved to
								// the front.
								if (color.Trim().ToLower().StartsWith("rgba"))
								{
									resultColor =   Color.FromArgb(Convert.ToByte(newColor.Split(',')[3]), Convert.ToByte(newColor.Split(',')[0]), Convert.ToByte(newColor.Split(',')[1]), Convert.ToByte(newColor.Split(',')[2]));
								}
								else
								{
									resultColor =  Color.FromArgb(Convert.ToByte(newColor.Split(',')[0]), Convert.ToByte(newColor.Split(',')[1]), Convert.ToByte(newColor.Split(',')[2]), Convert.ToByte(newColor.Split(',')[3]));
								}
							}
						}
						else if (Validation._isNumeric(newColor.Split(',')[0]) && Validation._isNumeric(newColor.Split(',')[1]) && Validation._isNumeric(newColor.Split(',')[2]))
						{
							// Convert.ToByte throws for values outside 0..255, and the catch then
							// returns defaultColor.
							resultColor = Color.FromRgb(Convert.ToByte(newColor.Split(',')[0]), Convert.ToByte(newColor.Split(',')[1]), Convert.ToByte(newColor.Split(',')[2]));
						}
					}
					else if (newColor.StartsWith("#"))
					{
						resultColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(newColor);
					}
					else
					{
						resultColor = defaultColor;
					}
				}
			}
			catch
			{
				resultColor = defaultColor;
			}

			return resultColor;
		}

		/// <summary>
		/// Returns the Font structure of a System.Drawing Font.
		/// </summary>
		/// <param name="newFont">The System.Drawing Font.</param>
		/// <param name="defaultFont">The default System.Drawing Font to use.</param>
		/// <returns>The System.Drawing Font structure.</returns>
		public static System.Drawing.Font _getFont(string newFont, System.Drawing.Font defaultFont, float fontSize, bool underline = false)
		{
			var resultFont = defaultFont;

			try
			{
				if (!string.IsNullOrEmpty(newFont))
				{
					// A non-null defaultFont's size overrides the fontSize argument. Only a
					// numeric second field replaces it again.
					if (defaultFont != null)
						fontSize = defaultFont.Size;

					newFont = newFont.Replace(";", ",");
					// The expected format is "family,size,style" with at least 3 parts. Fewer
					// parts keep the default font. Only one style word is recognised.
					if (newFont.IndexOf(",") > 0 && newFont.Split(',').Length > 2)
					{
						if (Validation._isNumeric(newFont.Split(',')[1]))
							fontSize = Format._convertToFloat(newFont.Split(',')[1]);

						var fontStyle = System.Drawing.FontStyle.Regular;
						switch (newFont.Split(',')[2].Trim().ToLower())
						{
							case "bold":
								fontStyle = System.Drawing.FontStyle.Bold;
								break;
							case "italic":
								fontStyle = System.Drawing.FontStyle.Italic;
								break;
							case "strikeout":
								fontStyle = System.Drawing.FontStyle.Strikeout;
								break;
							case "underline":
								fontStyle = System.Drawing.FontStyle.Underline;
								break;
						}

						resultFont = new System.Drawing.Font(newFont.Split(',')[0], fontSize, fontStyle);
					}
				}

				// This runs even when newFont is empty. With a null defaultFont it throws, and the
				// catch returns null.
				if (underline)
				{
					resultFont = new System.Drawing.Font(
						resultFont.FontFamily,
						fontSize,
						resultFont.Style | System.Drawing.FontStyle.Underline, // Set the underline
						System.Drawing.GraphicsUnit.Point);
				}
				else
				{
					resultFont = new System.Drawing.Font(
						resultFont.FontFamily,
						fontSize,
						resultFont.Style & ~System.Drawing.FontStyle.Underline, // Remove the underline
						System.Drawing.GraphicsUnit.Point);
				}
			}
			catch
			{
				resultFont = defaultFont;
			}
			return resultFont;
		}

		/// <summary>
		/// Returns the ScaleXY factor of a specified skin scale factor.
		/// </summary>
		/// <param name="scaleFactor">The skin scale factor (default = 11).</param>
		/// <returns>The  ScaleXY factor for transformation.</returns>
		public static double _getScaleXY(int scaleFactor)
		{
			double resultscaleXY = 1.0;
			// Maps the skin levels 8–16 to a zoom factor, with 11 as 1.0. Any other value also
			// gives 1.0.
			switch (scaleFactor)
			{
				case 8:
					resultscaleXY = 0.65;
					break;
				case 9:
					resultscaleXY = 0.75;
					break;
				case 10:
					resultscaleXY = 0.85;
					break;
				case 11:
					resultscaleXY = 1.0;
					break;
				case 12:
					resultscaleXY = 1.15;
					break;
				case 13:
					resultscaleXY = 1.25;
					break;
				case 14:
					resultscaleXY = 1.35;
					break;
				case 15:
					resultscaleXY = 1.45;
					break;
				case 16:
					resultscaleXY = 1.55;
					break;
				default:
					resultscaleXY = 1.0;
					break;
			}
			return resultscaleXY;
		}

		/// <summary>
		/// Sets the size of the window based on the screen size.
		/// </summary>
		/// <param name="window">The window to resize.</param>
		/// <param name="percentSize">The size in % of the screen.</param>
		/// <param name="maxWidth">The max width if needed.</param>
		/// <param name="maxHeight">The max height if needed.</param>
		public static void _setWindowSize(Window window, double percentSize, int maxWidth, int maxHeight)
		{
			if (window != null)
			{
				// percentSize is a fraction, so 0.8 means 80 % of the primary screen.
				window.Width = System.Windows.SystemParameters.PrimaryScreenWidth * percentSize;
				window.Height = System.Windows.SystemParameters.PrimaryScreenHeight * percentSize;

				// The caps are applied before centring, so a capped window is centred too.
				if (maxHeight > 0 && window.Height > maxHeight)
				{
					window.Height = maxHeight;
				}
				if (maxWidth > 0 && window.Width > maxWidth)
				{
					window.Width = maxWidth;
				}
				window.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - window.Width) / 2;
				window.Top = (System.Windows.SystemParameters.PrimaryScreenHeight - window.Height) / 2;
			}

		}
	}
}
