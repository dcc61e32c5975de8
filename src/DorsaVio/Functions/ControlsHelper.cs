/*
 * Static helpers for WPF controls: walking the visual tree to find controls by type and name,
 * matching and selecting items in combo and list boxes by a value, fitting a text control's font
 * size to its area, and fading in a background media element. _getMediaElement and _getDockPanel
 * search from RunTime.__window through _findVisualChildren. The item helpers recognise items by
 * their exact runtime type and compare with a StringComparison that ignores case by default. Most
 * of the helpers catch every exception and then return null, false or nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;

namespace DorsaVio.Functions
{
	/// <summary>
	/// Class that helps with xaml controls
	/// </summary>
	public static class ControlsHelper
	{
		/// <summary>
		/// Iterates over a set of xaml controls
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="depObj"></param>
		/// <returns></returns>
		public static IEnumerable<T> _findVisualChildren<T>(DependencyObject depObj) where T : DependencyObject
		{
			// A null root still yields one default (null) entry, so callers can receive a null
			// element; the walk then ends there.
			if (depObj == null)
			{
				yield return default(T);
				yield break;
			}

			// Depth-first: each matching child is yielded before its descendants, and a T nested
			// inside another T is yielded too.
			for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(depObj); i++)
			{
				var child = System.Windows.Media.VisualTreeHelper.GetChild(depObj, i);
				if (child != null && child is T)
				{
					yield return (T)child;
				}

				foreach (T childOfChild in _findVisualChildren<T>(child))
				{
					yield return childOfChild;
				}
			}
		}

		/// <summary>
		/// Returns the specified xaml control by its name
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="parent"></param>
		/// <param name="childName"></param>
		/// <returns></returns>
		public static T _findControl<T>(DependencyObject parent, string childName) where T : DependencyObject
		{
			if (parent == null)
				return null;

			// Finds the first T in depth-first order whose Name equals childName exactly, so case
			// matters; with a null or empty childName the first T of any name is returned, and
			// null when nothing matches.
			T foundChild = null;
			var childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);

			for (var i = 0; i < childrenCount; i++)
			{
				var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

				T childType = child as T;

				// Children that are not a T, and a T with another name, are searched further, so a
				// matching T nested beneath either is found.
				if (childType == null)
				{
					foundChild = _findControl<T>(child, childName);

					if (foundChild != null)
						break;
				}
				else if (!string.IsNullOrEmpty(childName))
				{
					// A T that is not a FrameworkElement has no Name to compare, so only its
					// descendants are searched.
					var frameworkElement = child as FrameworkElement;

					if (frameworkElement != null && frameworkElement.Name == childName)
					{
						foundChild = (T)child;
						break;
					}

					foundChild = _findControl<T>(child, childName);

					if (foundChild != null)
						break;
				}
				else
				{
					// With no name given, the first T encountered ends the search without looking
					// inside it.
					foundChild = (T)child;
					break;
				}
			}

			return foundChild;
		}

		/// <summary>
		/// Returns the specified xaml MediaElement control by its name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static System.Windows.Controls.MediaElement _getMediaElement(string name)
		{
			System.Windows.Controls.MediaElement mediaElement = null;

			try
			{
				if (!string.IsNullOrEmpty(name))
				{
					// The whole window tree is walked on every call; names are compared after
					// trimming and lower-casing both sides, so ' Background' finds an element
					// named 'background'.
					IEnumerable<System.Windows.Controls.MediaElement> mediaElements = _findVisualChildren<System.Windows.Controls.MediaElement>(RunTime.__window);
					if (mediaElements != null)
					{
						foreach (System.Windows.Controls.MediaElement element in mediaElements)
						{
							if (!string.IsNullOrEmpty(element.Name))
							{
								if (element.Name.Trim().ToLower() == name.Trim().ToLower())
								{
									mediaElement = element;
									break;
								}
							}
						}
					}
				}
			}
			catch 
			{
				// When RunTime.__window is null, the walk yields one null element and reading its
				// Name throws, so the result ends here as null.
				mediaElement = null;
			}

			return mediaElement;
		}
		
		/// <summary>
		/// Returns the specified xaml DockPanel control by its name
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static System.Windows.Controls.DockPanel _getDockPanel(string name)
		{
			// Same lookup as _getMediaElement, applied to DockPanel: the first trimmed,
			// case-insensitive name match in the window's tree, or null.
			System.Windows.Controls.DockPanel dockPanel = null;

			try
			{
				if (!string.IsNullOrEmpty(name))
				{
					var items = _findVisualChildren<System.Windows.Controls.DockPanel>(RunTime.__window);
					if (items != null)
					{
						foreach (System.Windows.Controls.DockPanel item in items)
						{
							if (!string.IsNullOrEmpty(item.Name))
							{
								if (item.Name.Trim().ToLower() == name.Trim().ToLower())
								{
									dockPanel = item;
									break;
								}
							}
						}
					}
				}
			}
			catch
			{
				dockPanel = null;
			}

			return dockPanel;
		}

		/// <summary>
		/// Checks if an item already exist on an xaml listbox as a checkbox
		/// </summary>
		/// <param name="listBox"></param>
		/// <param name="value"></param>
		/// <param name="stringComparison"></param>
		/// <returns></returns>
		public static bool _existItem(ListBox listBox, string value, StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase)
		{
			// Only items whose runtime type is exactly the nested ComboBoxItem or a CheckBox are
			// compared; other items, including subclasses of these, never count as a match.
			var existItem = false;

			try
			{
				if (listBox != null && !string.IsNullOrEmpty(value))
				{
					foreach (object listItem in listBox.Items)
					{
						// Inside this class the bare name ComboBoxItem is the nested type declared
						// below, not the WPF control; its Value is compared without trimming,
						// whereas CheckBox tags are trimmed on both sides.
						if (listItem.GetType() == typeof(ComboBoxItem))
						{
							ComboBoxItem comboBoxItem = (ComboBoxItem)listItem;
							if (comboBoxItem != null && comboBoxItem.Value != null)
							{
								if (comboBoxItem.Value.ToString().Equals(value, stringComparison))
								{
									existItem = true;
									break;
								}
							}
						}
						else if (listItem.GetType() == typeof(CheckBox))
						{
							// A matching CheckBox is ticked and counts as an existing item.
							CheckBox itemCheckBox = (CheckBox)listItem;
							if (itemCheckBox != null && itemCheckBox.Tag != null)
							{
								if (itemCheckBox.Tag.ToString().Trim().Equals(value.Trim(), stringComparison))
								{
									itemCheckBox.IsChecked = true;
									existItem = true;
									break;
								}
							}
						}
					}
				}
			}
			catch { }

			return existItem;
		}

		/// <summary>
		/// Selects the specified item on the xaml Combobox control
		/// </summary>
		/// <param name="comboBox"></param>
		/// <param name="value"></param>
		/// <param name="selectedIndex"></param>
		/// <param name="stringComparison"></param>
		/// <param name="clearSelection"></param>
		public static void _selectItem(ComboBox comboBox, string value, int selectedIndex = -1, StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase, bool clearSelection = true)
		{
			// Matches the first item by kind: a string by trimmed text, the nested ComboBoxItem by
			// Value, a WPF ComboBoxItem by Tag, each then selected, and a CheckBox by Tag, which
			// is ticked but not selected.
			try
			{
				// A null or empty value returns before clearing, so the current selection is left
				// as it is.
				if (comboBox != null && !string.IsNullOrEmpty(value))
				{
					// With clearSelection false a previous selection survives and keeps
					// SelectedIndex off -1, so the fallback index below is not applied.
					if (clearSelection)
					{
						comboBox.SelectedItem = null;
						comboBox.SelectedIndex = -1;
					}

					if (comboBox != null && value != null)
					{
						foreach (object listItem in comboBox.Items)
						{
							if (listItem != null)
							{
								if (listItem.GetType() == typeof(string))
								{
									if (listItem.ToString().Trim().Equals(value.Trim(), stringComparison))
									{
										comboBox.SelectedItem = listItem;
										break;
									}
								}
								else if (listItem.GetType() == typeof(ComboBoxItem))
								{
									ComboBoxItem comboBoxItem = (ComboBoxItem)listItem;
									if (comboBoxItem != null)
									{
										if (comboBoxItem.Value != null && comboBoxItem.Value.ToString().Trim().Equals(value.Trim(), stringComparison))
										{
											comboBox.SelectedItem = comboBoxItem;
											break;
										}
									}
								}
								else if (listItem.GetType() == typeof(System.Windows.Controls.ComboBoxItem))
								{
									System.Windows.Controls.ComboBoxItem comboBoxItem = (System.Windows.Controls.ComboBoxItem)listItem;
									if (comboBoxItem != null && comboBoxItem.Tag != null && comboBoxItem.Tag.ToString().Trim().Equals(value.Trim(), stringComparison))
									{
										comboBox.SelectedItem = comboBoxItem;
										break;
									}
								}
								else if (listItem.GetType() == typeof(System.Windows.Controls.CheckBox))
								{
									System.Windows.Controls.CheckBox itemCheckBox = (System.Windows.Controls.CheckBox)listItem;
									if (itemCheckBox != null && itemCheckBox.Tag != null && itemCheckBox.Tag.ToString().Trim().Equals(value.Trim(), stringComparison))
									{
										itemCheckBox.IsChecked = true;
										break;
									}
								}
							}
						}

						// Fallback when nothing was selected, including when only a CheckBox was
						// ticked: e.g. selectedIndex 0 on a three-item box selects the first item,
						// while 3 or the default -1 leaves nothing selected.
						if (comboBox.SelectedIndex == -1)
						{
							if (selectedIndex > -1 && comboBox.Items.Count > selectedIndex)
							{
								comboBox.SelectedIndex = selectedIndex;
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Selects the specified item on the xaml listbox control
		/// </summary>
		/// <param name="listBox"></param>
		/// <param name="value"></param>
		/// <param name="stringComparison"></param>
		/// <param name="clearSelection"></param>
		public static void _selectItem(ListBox listBox, string value, StringComparison stringComparison = StringComparison.InvariantCultureIgnoreCase, bool clearSelection = true)
		{
			// Works like the ComboBox overload but recognises only the nested ComboBoxItem and
			// CheckBox, and has no fallback index, so an unmatched value leaves nothing selected
			// after the clear.
			try
			{
				if (listBox != null && !string.IsNullOrEmpty(value))
				{
					if (clearSelection)
					{
						listBox.SelectedItems.Clear();
						listBox.SelectedIndex = -1;
					}

					if (listBox != null && value != null)
					{
						foreach (object listItem in listBox.Items)
						{
							if (listItem.GetType() == typeof(ComboBoxItem))
							{
								ComboBoxItem comboBoxItem = (ComboBoxItem)listItem;
								if (comboBoxItem != null)
								{
									if (comboBoxItem.Value != null && comboBoxItem.Value.ToString().Trim().Equals(value.Trim(), stringComparison))
									{
										// Adding to SelectedItems instead of setting SelectedItem
										// keeps earlier selections when clearSelection is false.
										listBox.SelectedItems.Add(comboBoxItem);
										break;
									}
								}
							}
							else if (listItem.GetType() == typeof(System.Windows.Controls.CheckBox))
							{
								System.Windows.Controls.CheckBox itemCheckBox = (System.Windows.Controls.CheckBox)listItem;
								if (itemCheckBox.Tag != null && itemCheckBox.Tag.ToString().Trim().Equals(value.Trim(), stringComparison))
								{
									itemCheckBox.IsChecked = true;
									break;
								}
							}
						}
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Set the Automatic Font Size for the maximum size that fit in the control size.
		/// </summary>
		/// <param name="label"></param>
		public static void _setLabelMaxFontSize(Label label, int addCorrection, int minFontSize = -1)
		{
			try
			{
				if (label != null && label.Content != null && label.Content.ToString().Trim() != "")
				{
					// Text is measured with GDI+ on a screen Graphics: the integer size is lowered
					// one step at a time until the text fits both width and height, then raised
					// while it fits strictly inside, then lifted to minFontSize when that is
					// positive.
					using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						var text = label.Content.ToString();
						var fontName = label.FontFamily.Source;
						var fontSize = (int)label.FontSize;

						// Width comes from Width when Validation._isNumeric accepts its text,
						// otherwise from RenderSize.Width, plus addCorrection; e.g. Width 200 and
						// addCorrection -10 give 190. Only the width is corrected here, unlike the
						// TextBlock and TextBox versions.
						var labelWidth = 0.0;
						if (Validation._isNumeric(label.Width.ToString()))
						{
							labelWidth = label.Width + addCorrection;
						}
						else if (Validation._isNumeric(label.RenderSize.Width.ToString()))
						{
							labelWidth = label.RenderSize.Width + addCorrection;
						}

						var labelHeight = 0.0;
						if (Validation._isNumeric(label.Height.ToString()))
						{
							labelHeight = label.Height;
						}
						else if (Validation._isNumeric(label.RenderSize.Height.ToString()))
						{
							labelHeight = label.RenderSize.Height;
						}

						var sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						// If neither size is readable the area stays 0, and this loop lowers the
						// size until creating a Font of size 0 throws; the catch then leaves the
						// label's size unchanged, since it is only assigned at the end.
						while (sizeOfText.Width > labelWidth || sizeOfText.Height > labelHeight)
						{
							fontSize--;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						// Growing stops at the first size whose text no longer fits strictly
						// inside, and that size is kept; e.g. if 12 fits and 13 reaches the width,
						// the label ends at 13.
						while (sizeOfText.Width < labelWidth && sizeOfText.Height < labelHeight)
						{
							fontSize++;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						if (minFontSize > 0)
						{
							if (fontSize < minFontSize)
							{
								fontSize = minFontSize;
							}
						}

						if (fontSize != label.FontSize)
						{
							label.FontSize = fontSize;
						}
					}
				}
			}
			catch { };
		}

		/// <summary>
		/// Set the Automatic Font Size for the maximum size that fit in the control size.
		/// </summary>
		/// <param name="textBlock"></param>
		public static void _setTextBlockMaxFontSize(TextBlock textBlock, int addCorrection, int minFontSize = -1)
		{
			// Same fitting as _setLabelMaxFontSize, except addCorrection is added to the height as
			// well as the width, and FontSize is assigned even when unchanged.
			try
			{
				if (textBlock != null && !string.IsNullOrEmpty(textBlock.Text))
				{
					using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						var text = textBlock.Text;
						var fontName = textBlock.FontFamily.Source;
						var fontSize = (int)textBlock.FontSize;

						var textBlockWidth = 0.0;
						if (Validation._isNumeric(textBlock.Width.ToString()))
						{
							textBlockWidth = textBlock.Width + addCorrection;
						}
						else if (Validation._isNumeric(textBlock.RenderSize.Width.ToString()))
						{
							textBlockWidth = textBlock.RenderSize.Width + addCorrection;
						}

						var textBlockHeight = 0.0;
						if (Validation._isNumeric(textBlock.Height.ToString()))
						{
							textBlockHeight = textBlock.Height + addCorrection;
						}
						else if (Validation._isNumeric(textBlock.RenderSize.Height.ToString()))
						{
							textBlockHeight = textBlock.RenderSize.Height + addCorrection;
						}

						var sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						while (sizeOfText.Width > textBlockWidth || sizeOfText.Height > textBlockHeight)
						{
							fontSize--;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						while (sizeOfText.Width < textBlockWidth && sizeOfText.Height < textBlockHeight)
						{
							fontSize++;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						if (minFontSize > 0)
						{
							if (fontSize < minFontSize)
							{
								fontSize = minFontSize;
							}
						}

						textBlock.FontSize = fontSize;
					}
				}
			}
			catch { };
		}
		/// <summary>
		/// Set the Automatic Font Size for the maximum size that fit in the control size.
		/// </summary>
		/// <param name="textBox"></param>
		public static void _setTextBoxMaxFontSize(TextBox textBox, int addCorrection, int minFontSize = -1)
		{
			// Same procedure as _setTextBlockMaxFontSize, applied to TextBox.Text; only
			// addCorrection adjusts the measured area.
			try
			{
				if (textBox != null && !string.IsNullOrEmpty(textBox.Text))
				{
					using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						var text = textBox.Text;
						var fontName = textBox.FontFamily.Source;
						var fontSize = (int)textBox.FontSize;

						var textBoxWidth = 0.0;
						if (Validation._isNumeric(textBox.Width.ToString()))
						{
							textBoxWidth = textBox.Width + addCorrection;
						}
						else if (Validation._isNumeric(textBox.RenderSize.Width.ToString()))
						{
							textBoxWidth = textBox.RenderSize.Width + addCorrection;
						}

						var textBoxHeight = 0.0;
						if (Validation._isNumeric(textBox.Height.ToString()))
						{
							textBoxHeight = textBox.Height + addCorrection;
						}
						else if (Validation._isNumeric(textBox.RenderSize.Height.ToString()))
						{
							textBoxHeight = textBox.RenderSize.Height + addCorrection;
						}

						var sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						while (sizeOfText.Width > textBoxWidth || sizeOfText.Height > textBoxHeight)
						{
							fontSize--;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						while (sizeOfText.Width < textBoxWidth && sizeOfText.Height < textBoxHeight)
						{
							fontSize++;
							sizeOfText = graphics.MeasureString(text, new System.Drawing.Font(fontName, fontSize));
						}

						if (minFontSize > 0)
						{
							if (fontSize < minFontSize)
							{
								fontSize = minFontSize;
							}
						}

						textBox.FontSize = fontSize;
					}
				}
			}
			catch { };
		}

		/// <summary>
		/// Refresh the Window and the MediaElement to show the Backgorund Media with animation.
		/// </summary>
		/// <param name="window">The main window</param>
		/// <param name="mediaElement">THe MediaElement containing the background media</param>
		public static void _refreshWindowWithBackgroundMedia(System.Windows.Window window, System.Windows.Controls.MediaElement mediaElement)
		{
			try
			{
				if (window != null)
				{
					window.Show();
					window.Focus();
					window.BringIntoView();
					window.UpdateLayout();
				}

				if (mediaElement != null)
				{
					// The first tick comes after 10 ms and each later one after 50 ms, adding 0.1
					// opacity per tick, so a fade from 0 takes roughly half a second. Opacity is
					// not reset first, so an element already at 1 only stops the timer.
					DispatcherTimer timerImageAnimator = new DispatcherTimer();
					timerImageAnimator.Interval = TimeSpan.FromMilliseconds(10);
					timerImageAnimator.Tick += delegate (object sender, EventArgs e)
					{
						if (mediaElement.Opacity < 1)
						{
							timerImageAnimator.Interval = TimeSpan.FromMilliseconds(50);
							mediaElement.Opacity = mediaElement.Opacity + 0.1;
						}
						else
						{
							timerImageAnimator.Stop();
						}
					};
					timerImageAnimator.Start();
				}
			}
			catch { };
		}

		/// <summary>
		/// Plain data item for combo and list boxes; ToString returns Text, which a WPF list shows
		/// for such an item, while the helpers above match on Value.
		/// </summary>
		public class ComboBoxItem
		{
			public object Tag { get; set; }

			public string Text { get; set; }

			public object Value { get; set; }

			public object Name { get; set; }

			public object Description { get; set; }

			public override string ToString()
			{
				return Text;
			}
		}
	}
}
