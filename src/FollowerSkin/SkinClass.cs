/*
 * Animates a WPF window between a narrow contracted size and a wide expanded size, and flashes a
 * button when a signal arrives. ContractFollower and ExpandFollower each start two storyboards
 * together: one moves Left by half the width difference and the other animates Width, so the
 * window's center stays roughly in place. Final sizing and styling are applied afterwards, and the
 * result is reported through the static AnimationCompleted delegate. VoIPNoiseEvent widens or
 * narrows the window by 40 and, when signalled, queues FlashOnVoipEvent, which opens the button's
 * tooltip and starts a timer. That timer's OnCallBack shares the timer, counter, voipButton and
 * castToolTip fields with FlashOnVoipEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Flow.Core;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Threading;

namespace FollowerSkin
{
	public class SkinClass
	{
		//Delegate definitions
		public delegate void SetOutputModeDelegate(GlobalDefinitions.OutputModeValues newMode);
		public delegate void SetSspModeDelegate(GlobalDefinitions.SspValues newMode);
		public delegate void SetIbnrModeDelegate(GlobalDefinitions.IbnrValues newMode, bool click);
		public delegate void AnimationCompletedDelegate(bool expand);
		public static SetOutputModeDelegate SetOutputMode;
		public static SetSspModeDelegate SetSspMode;
		public static SetIbnrModeDelegate SetIbnrMode;
		/// <summary>
		/// Raised with false after contracting and with true after expanding or a noise-driven
		/// width change; each call is skipped while no handler is assigned.
		/// </summary>
		public static AnimationCompletedDelegate AnimationCompleted;

		Window mainWindow;
		public static GlobalDefinitions.AppTypes AppType;
		System.Threading.Timer timer;
		Border voipButton;
		public ToolTip castToolTip;
		/// <summary>
		/// Counts timer ticks since the latest FlashOnVoipEvent and drives both the color toggling
		/// and the shutdown at tick 46.
		/// </summary>
		int counter;
		/// <summary>
		/// Read from settings once per instance, so later setting changes are not picked up; with
		/// heights 120 and 40 it is 80, the amount Top shifts so the bottom edge stays put.
		/// </summary>
		int heightAdjust = Convert.ToInt32(SkinSettings.IntAppHeightMax) - Convert.ToInt32(SkinSettings.IntAppHeightMin);

		//---------------------------------------------------------------

		public SkinClass(Window win, GlobalDefinitions.AppTypes type)
		{
			mainWindow = win;
			AppType = type;
		}

		/// <summary>
		/// Returns the minimum height at once, before either storyboard finishes; the final size,
		/// background, branding image and callback all happen later on completion.
		/// </summary>
		public int ContractFollower(Border bdr, Image img, bool maximized)
		{
			double beforeLeft = mainWindow.Left;
			// Integer division: with widths 400 and 100, Left moves right by 150; an odd
			// difference drops the half pixel.
			double afterLeft = beforeLeft + (Convert.ToInt32(SkinSettings.IntAppWidthMax) - Convert.ToInt32(SkinSettings.IntAppWidthMin)) / 2;


			// Animations
			DoubleAnimation leftAnimation = new DoubleAnimation()
			{
				FillBehavior = FillBehavior.Stop,
				From = beforeLeft,
				To = afterLeft,
				Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedContract)))
			};

			Storyboard sb = new Storyboard();
			sb.Children.Add(leftAnimation);
			Storyboard.SetTarget(leftAnimation, mainWindow);
			Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));

			// FillBehavior.Stop makes Left fall back to its base value when the animation ends, so
			// it must be written as a local value here or the window would jump back.
			sb.Completed += delegate (object o, EventArgs e)
			{
				mainWindow.Left = afterLeft;
			};

			sb.Begin();

			DoubleAnimation widthAnimation = new DoubleAnimation()
			{
				From = Convert.ToInt32(SkinSettings.IntAppWidthMax),
				To = Convert.ToInt32(SkinSettings.IntAppWidthMin),
				Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedContract)))
			};

			Storyboard sb2 = new Storyboard();
			sb2.Children.Add(widthAnimation);
			Storyboard.SetTarget(widthAnimation, mainWindow);
			Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Window.WidthProperty));

            sb2.Completed += delegate (object sender, EventArgs e)
            {
                // Queued at Background priority instead of running directly inside the Completed
                // handler.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                    new Action(() =>
                    {
                        // A maximized window keeps its Top; otherwise the shorter window is moved
                        // down so its bottom edge does not move.
                        if (maximized == false)
                        {
                            mainWindow.Top += heightAdjust;
                        }
                        mainWindow.Height = Convert.ToInt32(SkinSettings.IntAppHeightMin) + 1;
                        mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMin) - 12;
                        bdr.CornerRadius = new CornerRadius(Convert.ToInt32(SkinSettings.IntAppCornerRadiusMin));
                        // VoIP apps get the VoIP color and every other app type gets the player
                        // color; ColorConverter throws on a color string it cannot parse.
                        bdr.Background = AppType == GlobalDefinitions.AppTypes.VoIP ? new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIP)) : new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayer));
                        if (AnimationCompleted != null)
                        {
                            AnimationCompleted(false);
                        }
                        img.Source = new BitmapImage(new Uri(@"/FollowerSkin;component/Resources/BrandingSmall.png", UriKind.Relative));

                    }));
            };
            
			sb2.Begin();

			return Convert.ToInt32(SkinSettings.IntAppHeightMin);
		}

		/// <summary>
		/// Does nothing but return the maximum height when the window is already at maximum width,
		/// so repeated calls do not re-animate.
		/// </summary>
		public int ExpandFollower(Border bdr, Image img, bool maximized, bool isRecordingApp)
		{
			if (mainWindow.Width != Convert.ToInt32(SkinSettings.IntAppWidthMax))
			{
				LinearGradientBrush gradient = new LinearGradientBrush();
				gradient.StartPoint = new Point(0.0f, 0.0f);
				gradient.EndPoint = new Point(1, 1);
				// The reverse test of ContractFollower: only RecordingManager gets the player
				// colors and every other type gets the VoIP colors.
				Color color1 = AppType == GlobalDefinitions.AppTypes.RecordingManager ? (Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerStart) : (Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPStart);
				Color color2 = AppType == GlobalDefinitions.AppTypes.RecordingManager ? (Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantPlayerEnd) : (Color)System.Windows.Media.ColorConverter.ConvertFromString(SkinSettings.ColorMainWinGradiantVoIPEnd);
				// Stops are placed by offset, not insertion order: color2 fills from the top-left
				// corner to 10% of the diagonal, then blends into color1 at the bottom-right.
				gradient.GradientStops.Add(new GradientStop(color1, 1.0f));
				gradient.GradientStops.Add(new GradientStop(color2, 0.1f));
				// Unlike contraction, styling, height and image change immediately, and only Left
				// and Width are animated.
				bdr.Background = gradient;

				img.Source = new BitmapImage(new Uri(@"/FollowerSkin;component/Resources/Branding1.png", UriKind.Relative));
				mainWindow.Height = Convert.ToInt32(SkinSettings.IntAppHeightMax) + 1;
				bdr.CornerRadius = new CornerRadius(Convert.ToInt32(SkinSettings.IntAppCornerRadiusMax));
				
				if (maximized == false)
				{
					// Grows upward by heightAdjust so the bottom edge stays fixed, unless
					// maximized.
					mainWindow.Top -= heightAdjust;
				}

				double beforeLeft = mainWindow.Left;
				double afterLeft = beforeLeft - (Convert.ToInt32(SkinSettings.IntAppWidthMax) - Convert.ToInt32(SkinSettings.IntAppWidthMin)) / 2;

				// Animations
				DoubleAnimation leftAnimation = new DoubleAnimation()
				{
					FillBehavior = FillBehavior.Stop,
					From = beforeLeft,
					To = afterLeft,
					Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)))
				};

				Storyboard sb = new Storyboard();
				sb.Children.Add(leftAnimation);
				Storyboard.SetTarget(leftAnimation, mainWindow);
				Storyboard.SetTargetProperty(leftAnimation, new PropertyPath(Window.LeftProperty));

				sb.Completed += delegate (object o, EventArgs e)
				{
					mainWindow.Left = afterLeft;
				};
                                
				sb.Begin();
                
				// Recording apps animate 40 short of maximum, yet the Completed handler below
				// still sets Width to the full maximum.
				int newWidth = isRecordingApp == true ? Convert.ToInt32(SkinSettings.IntAppWidthMax) - 40: Convert.ToInt32(SkinSettings.IntAppWidthMax);

				DoubleAnimation widthAnimation = new DoubleAnimation()
				{
					From = Convert.ToInt32(SkinSettings.IntAppWidthMin),
					To = newWidth,
					Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)))
				};

				Storyboard sb2 = new Storyboard();
				sb2.Children.Add(widthAnimation);
				Storyboard.SetTarget(widthAnimation, mainWindow);
				Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Window.WidthProperty));

				sb2.Completed += delegate (object sender, EventArgs e)
				{
					mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMax);
					if(AnimationCompleted != null)
					{
						AnimationCompleted(true);
					}
				};

				sb2.Begin();
			}
			return Convert.ToInt32(SkinSettings.IntAppHeightMax);
		}
		
		/// <summary>
		/// When signalled, the width runs from max to max+40, otherwise from max+40 back to max.
		/// btn must be a Button or the queued cast throws.
		/// </summary>
		public void VoIPNoiseEvent(bool signalled, Control btn)
		{
			DoubleAnimation widthAnimation = new DoubleAnimation()
			{
				From = Convert.ToInt32(SkinSettings.IntAppWidthMax) + (signalled == true ? 0 : 40),
				To = Convert.ToInt32(SkinSettings.IntAppWidthMax) + (signalled == true ? 40 : 0),
				Duration = new Duration(TimeSpan.FromMilliseconds(Convert.ToInt32(SkinSettings.IntAppAnimationSpeedExpand)))
			};

			Storyboard sb2 = new Storyboard();
			sb2.Children.Add(widthAnimation);
			Storyboard.SetTarget(widthAnimation, mainWindow);
			Storyboard.SetTargetProperty(widthAnimation, new PropertyPath(Window.WidthProperty));

			sb2.Completed += delegate (object sender, EventArgs e)
			{
				mainWindow.Width = Convert.ToInt32(SkinSettings.IntAppWidthMax);
				if(AnimationCompleted != null)
				{
					AnimationCompleted(true);
				}
			};

			sb2.Begin();

			if(signalled == true)
			{
				// The flash is queued after the width storyboard starts instead of blocking the
				// caller.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
								new Action(() =>
								{
									FlashOnVoipEvent((Button)btn);
								}));
			}
		}

		public void FlashOnVoipEvent(Button obj)
		{
			// Searches the button's visual tree for the element named ButtonBorder, whose
			// Background the timer toggles.
			voipButton = FindChild<Border>(obj, "ButtonBorder");
			// The tooltip is styled and held open only when ToolTip holds a ToolTip object; plain
			// text or other content is left untouched.
			if (obj.ToolTip is ToolTip)
			{
				Style ToolTipStyle = obj.FindResource("TooltipStyle") as Style;
				this.castToolTip = (ToolTip)obj.ToolTip;
				castToolTip.Style = ToolTipStyle;
				castToolTip.PlacementTarget = obj;
				castToolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
				castToolTip.StaysOpen = true;
				castToolTip.IsOpen = true;
			}
			// Disposing any previous timer makes a repeated call restart the sequence instead of
			// running two timers against the same counter.
			if (timer != null)
			{
				timer.Dispose();
			}
			counter = 0;
			// Due time 0 and period 500 ms: the first tick fires immediately on a thread-pool
			// thread.
			timer = new System.Threading.Timer(OnCallBack, null, 0, 500);
		}

		void OnCallBack(object state)
		{
			// Invoke at Send priority blocks the timer thread until the UI work runs, so counter
			// and the controls are only touched on the UI thread.
			Application.Current.Dispatcher.Invoke(DispatcherPriority.Send,
								new Action(() =>
								{
									counter++;
									// Tick n runs about (n-1)×500 ms after the start, so tick 46
									// closes the tooltip and stops the timer about 22.5 s in,
									// leaving it undisposed for reuse.
									if (counter == 46)
									{
										if (castToolTip != null)
										{
											castToolTip.IsOpen = false;
										}
										timer.Change(Timeout.Infinite, Timeout.Infinite);
									}

									if (counter < 11)
									{
										// Ticks 1 to 10 toggle the color; starting from a non-red
										// brush it ends on Black after five seconds. The test
										// compares references, so any other red brush counts as
										// not red.
										voipButton.Background = voipButton.Background == System.Windows.Media.Brushes.Red ? System.Windows.Media.Brushes.Black : System.Windows.Media.Brushes.Red;
                                    }
								}));
		}

		/// <summary>
		/// Depth-first recursive search that returns the first element of type T with the given
		/// Name, including depObj itself, or null when nothing matches.
		/// </summary>
		T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
		{
			// Confirm obj is valid. 
			if (depObj == null) return null;

			// success case
			if (depObj is T && ((FrameworkElement)depObj).Name == childName)
				return depObj as T;

			for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

				T obj = FindChild<T>(child, childName);

				if (obj != null)
					return obj;
			}

			return null;
		}
	}
}
