/*
 * A WPF user control that previews one animation file, playing videos through the MediaElement
 * baseVideo and GIFs through GifAnimation attached properties on baseGif, and reporting playback
 * to its host through events. A load runs from LoadAnimation into the FullAnimationName setter,
 * which opens a GIF at once but finishes a video later in baseVideo_AnimationOpened; the isLoading
 * and needToUnload flags defer a close requested while a video is still opening. Play, Stop,
 * SeekPosition and the parameterless Pause act only when interactionMode is MainScreenPreview or
 * PlaylistEditor. While media plays, a DispatcherTimer polls the position and raises
 * AnimationUpdate. Mouse and drag handlers switch the selection, hover and drop borders and
 * forward to internal events, and Unload detaches the handlers and the sources.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using GigaTouch.GigaTouchEventArgs;
using System.IO;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace GigaTouch.Editors.ScreenPreviewer
{
	/// <summary>
	/// Interaction logic for AnimationElement.xaml
	/// </summary>
	public partial class AnimationElement : UserControl
	{
		/// <summary>
		/// Set only by InitAnimationElement; most playback, hover and drop behaviour checks it for
		/// MainScreenPreview or PlaylistEditor.
		/// </summary>
		private ScreenElement.PreviewElementPlacement interactionMode;
		/// <summary>
		/// Chosen from the file name in LoadAnimation; it decides whether baseGif or baseVideo
		/// handles each later call and whether the public time values are divided by 100.
		/// </summary>
		public GigaTouchGlobal.AnimationType animationType = GigaTouchGlobal.AnimationType.VideoAnimation;

		/// <summary>
		/// When false, RefreshSizes keeps the outer box at its definition size and zooms only the
		/// video inside it.
		/// </summary>
		private bool applyZoomToAnimationBox = true;

		public bool ApplyZoomToAnimationBox
		{
			get { return applyZoomToAnimationBox; }
			set { applyZoomToAnimationBox = value; }
		}

		/// <summary>
		/// Natural media size once media has opened, otherwise the last SizeX or SizeY value.
		/// </summary>
		public decimal OriginalWidth
		{
			get { return (decimal)originalWidth; }
		}
		public decimal OriginalHeight
		{
			get { return (decimal)originalHeight; }
		}

		/// <summary>
		/// Kept by Play, Pause, Stop and CloseAnimation rather than read from the player, so it can
		/// differ from what baseVideo is actually doing.
		/// </summary>
		MediaState actualAnimationState = MediaState.Stop;
		public MediaState ActualAnimationState
		{
			get { return actualAnimationState; }
		}

		#region Player controls

		/// <summary>
		/// Stretch target in milliseconds for video or the GIF's stretched duration; it starts at
		/// -1, so a first assignment of 0 still counts as a change in the setter.
		/// </summary>
		double stretchedDuration = -1;
		/// <summary>
		/// Takes a level from 0 to 100 and stores it as MediaElement's 0–1 volume, e.g. 40 becomes
		/// 0.4; all other placements are muted. The getter returns the 0–1 value, which is why
		/// LoadAnimation(string) multiplies it by 100.
		/// </summary>
		public double Volume
		{
			get { return baseVideo.Volume; }
			set
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
				{
					baseVideo.Volume = value / 100.0;
				}
				else
				{
					baseVideo.Volume = 0;
				}
			}
		}

		public double StretchDuration
		{
			// For non-GIF media the stored milliseconds are divided by 100, e.g. 40,000 reads as
			// 400; GIF values pass through unchanged.
			get { return (animationType != GigaTouchGlobal.AnimationType.GifAnimation ? (stretchedDuration / 100.0) : stretchedDuration); }
			set
			{
				// Negative values and repeats of the current value are ignored.
				if (value >= 0 && stretchedDuration != value)
				{
					stretchedDuration = value;
					if (animationType == GigaTouchGlobal.AnimationType.GifAnimation)
					{
						baseGif.SetValue(GifAnimation.StretchedDurationProperty, stretchedDuration);
						
						// Toggling false then true makes the property really change, so its change
						// handler runs and the GIF applies the new duration; setting true while it
						// is already true would not trigger it.
						baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, false);
						baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, true);
					}
					else
					{
						if (totalFrames > 0 && stretchedDuration > 0)
						{
							// Both values are in milliseconds. Example: a 20,000 ms clip stretched
							// to 40,000 gives a SpeedRatio of 0.5. Nothing changes until the clip
							// length is known (totalFrames > 0) and a stretch above zero is set.
							baseVideo.SpeedRatio = totalFrames / stretchedDuration;
						}
					}
				}
			}
		}

		/// <summary>
		/// Current position, in milliseconds for video and as a zero-based frame index for GIF.
		/// </summary>
		private double actualFrame = 0;
		public double ActualFrame
		{
			// Same scaling as StretchDuration: for non-GIF media 12,500 ms reads as 125.
			get { return (animationType != GigaTouchGlobal.AnimationType.GifAnimation ? (actualFrame / 100.0) : actualFrame); }
		}
		/// <summary>
		/// Clip length in milliseconds for video and frame count for GIF; it stays 0 until the
		/// media reports it.
		/// </summary>
		private double totalFrames = 0;
		public double TotalFrames
		{
			get { return (animationType != GigaTouchGlobal.AnimationType.GifAnimation ? (totalFrames / 100.0) : totalFrames); }
		}

		public string ActualFrameMessage
		{
			get
			{
				string returnValue = "";
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					// Milliseconds are turned into DateTime ticks so the clock format can be
					// reused; 83,000 ms prints 00:01:23. The day part is dropped, so hours wrap
					// after 24.
					returnValue = string.Format("{0:HH:mm:ss}", new DateTime((long)actualFrame * TimeSpan.TicksPerMillisecond)) + " / " + string.Format("{0:HH:mm:ss}", new DateTime((long)totalFrames * TimeSpan.TicksPerMillisecond));
				}
				else
				{
					// Frames are shown one-based: actualFrame 0 with totalFrames 12 prints "1 /
					// 12".
					returnValue = ((int)actualFrame + 1).ToString() + " / " + ((int)totalFrames).ToString();
				}
				return returnValue;
			}
		}
		#endregion

		#region Animation Style Properites

		/// <summary>
		/// Set once a video has opened, or once a non-video has sized itself in baseVideo_Loaded;
		/// CloseAnimation clears it.
		/// </summary>
		bool isReady = false;
		public bool IsReady
		{
			get { return isReady; }
		}

		string mediaFullName = "";
		/// <summary>
		/// Setting the path opens the file: a GIF at once through baseGif's attached properties, a
		/// video later through baseVideo's MediaOpened.
		/// </summary>
		public string FullAnimationName
		{
			get { return mediaFullName; }
			set
			{
				// The name is stored even while a video load is pending, so the deferred reload in
				// baseVideo_AnimationOpened uses the latest path.
				mediaFullName = value;
				// While a video is loading, the setter does nothing else; isLoading is cleared
				// only in baseVideo_AnimationOpened.
				if (!isLoading)
				{
					if (value != null && File.Exists(value))
					{
						if (animationType == GigaTouchGlobal.AnimationType.GifAnimation)
						{
							BackgroundRect.Visibility = Visibility.Hidden;

							BitmapImage resizedImage = new BitmapImage();
							resizedImage.BeginInit();
							resizedImage.CacheOption = BitmapCacheOption.OnLoad;
							resizedImage.UriSource = new Uri(value, UriKind.Absolute);
							resizedImage.EndInit();
							// Removing the handler before adding it keeps a single GifEnded
							// subscription however many times a GIF is loaded.
							GifAnimation.GifEnded -= GifAnimation_GifEnded;
							GifAnimation.GifEnded += GifAnimation_GifEnded;
							baseGif.SetValue(GifAnimation.StretchedDurationProperty, stretchedDuration);
							// A zoom of -1 marks auto-fit; the GIF is first opened at 1.0 so that
							// its natural size can be read.
							if (zoom != -1)
							{
								baseGif.SetValue(GifAnimation.ZoomProperty, zoom);
							}
							else
							{
								baseGif.SetValue(GifAnimation.ZoomProperty, 1.0M);
							}
							// Only the main screen preview animates the GIF; other placements load
							// a single frame.
							baseGif.SetValue(GifAnimation.LoadSingleFrameProperty, interactionMode != ScreenElement.PreviewElementPlacement.MainScreenPreview);
							baseGif.SetValue(GifAnimation.AnimatedSourceProperty, value);
							// Reads the duration back after the source is assigned, because
							// loading the GIF may change it.
							stretchedDuration = (double)baseGif.GetValue(GifAnimation.StretchedDurationProperty);
							
							baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, false);
							baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, true);
							GigaTouchEventArgs.AnimationOpenedEventArgs eventArgs = null;
							// The GIF code publishes its open result through this attached
							// property; null means no size, no frame count and no AnimationOpened
							// event.
							eventArgs = (GigaTouchEventArgs.AnimationOpenedEventArgs)baseGif.GetValue(GifAnimation.AnimationOpenedProperty);
							if (eventArgs != null)
							{
								if (autoSizeByContent)
								{
									originalHeight = eventArgs.MediaHeight;
									originalWidth = eventArgs.MediaWidth;
									// Auto zoom fits the natural size into the current Width and
									// Height, then clears and sets the source again so the GIF is
									// decoded at the new zoom.
									if (zoom == -1)
									{
										zoom = GetAutoZoomFactor();
										baseGif.SetValue(GifAnimation.ZoomProperty, zoom);
										baseGif.SetValue(GifAnimation.AnimatedSourceProperty, null);
										baseGif.SetValue(GifAnimation.AnimatedSourceProperty, value);
									}
									// Box equals natural size times zoom, e.g. 320×240 at zoom 0.5
									// becomes 160×120.
									Width = originalWidth * (double)zoom;
									Height = originalHeight * (double)zoom;
								}
								// totalFrames is updated even when autoSizeByContent is false.
								totalFrames = eventArgs.TotalFrames;
								if (AnimationOpened != null) AnimationOpened(this, eventArgs);
							}
							baseGif.Visibility = Visibility.Visible;
							baseVideo.Visibility = Visibility.Hidden;
							// The GIF is left stopped; Play starts it.
							baseGif.SetValue(GifAnimation.MediaStateProperty, MediaState.Stop);
						}
						else
						{
							// Marks a pending open, so that CloseAnimation defers and further path
							// changes are ignored until MediaOpened arrives.
							isLoading = true;
							// Uniform keeps the aspect ratio in the main preview; elsewhere the
							// video fills the box.
							if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
							{
								baseVideo.Stretch = Stretch.Uniform;
							}
							else
							{
								baseVideo.Stretch = Stretch.Fill;
							}
							// Only these two placements actually open the file; in the others the
							// video element is shown without a source.
							if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
							{
								baseVideo.Source = new Uri(value);
							}
							baseGif.Visibility = Visibility.Hidden;
							baseVideo.Visibility = Visibility.Visible;
							if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
							{
								baseVideo.Stop();
							}
						}
					}
					else
					{
						// A null or missing path clears both players instead of throwing.
						baseGif.Source = null;
						baseVideo.Source = null;
					}
				}
			}
		}

		public string AnimationName
		{
			// Only the file name, or an empty string when no path has been set.
			get { return (mediaFullName != "") ? Path.GetFileName(mediaFullName) : ""; }
		}

		public int SizeX
		{
			get { return (int)Width; }
			// Also resets the original size and the definition size that zoom applies to. Opening
			// media later overwrites the original size with the natural size of the clip.
			set { Width = value; originalWidth = value; definitionSizeX = value; }
		}
		public int SizeY
		{
			get { return (int)Height; }
			set { Height = value; originalHeight = value; definitionSizeY = value; }
		}

		public bool Enabled
		{
			get { return IsEnabled; }
			set { IsEnabled = value; }
		}

		/// <summary>
		/// The getter casts Background to SolidColorBrush, so it throws if another brush type was
		/// assigned directly.
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				Color backgroundControlColor = ((System.Windows.Media.SolidColorBrush)Background).Color;
				return System.Drawing.Color.FromArgb(backgroundControlColor.A, backgroundControlColor.R, backgroundControlColor.G, backgroundControlColor.B);
			}
			set
			{
				Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
			}
		}

		/// <summary>
		/// Maps text onto baseVideo.LoadedBehavior through ConversionManager, whatever the
		/// animation type is.
		/// </summary>
		public string PlayStatus
		{
			get { return GigaTouch.GTGlobal.ConversionManager.MediaStateToMediaStateString(baseVideo.LoadedBehavior); }
			set { baseVideo.LoadedBehavior = GigaTouch.GTGlobal.ConversionManager.MediaStateStringToMediaState(value); }
		}

		/// <summary>
		/// Video keeps the mode in UnloadedBehavior; GIF has no such property, so only Play
		/// (repeat) versus anything else survives, as the Repeat flag.
		/// </summary>
		public string PlayMode
		{
			get
			{
				MediaState localMediaState = MediaState.Close;
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					localMediaState = baseVideo.UnloadedBehavior;
				}
				else // gif
				{
					localMediaState = (bool)baseGif.GetValue(GifAnimation.RepeatProperty) ? MediaState.Play : MediaState.Stop;
				}
				return GigaTouch.GTGlobal.ConversionManager.MediaStateToPlayModeString(localMediaState);
			}
			set
			{
				MediaState localMediaState = GigaTouch.GTGlobal.ConversionManager.PlayModeStringToMediaState(value);
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					baseVideo.UnloadedBehavior = localMediaState;
				}
				else // gif
				{
					baseGif.SetValue(GifAnimation.RepeatProperty, localMediaState == MediaState.Play);
				}
			}
		}

		/// <summary>
		/// -1 marks "compute automatically"; ReloadAnimation sets it, and the open handlers replace
		/// it through GetAutoZoomFactor.
		/// </summary>
		private decimal zoom = 1.0M;
		public decimal Zoom
		{
			get { return zoom; }
			// Unlike the internal assignments to zoom, this setter always resizes through
			// RefreshSizes.
			set
			{
				zoom = value;
				if (animationType == GigaTouchGlobal.AnimationType.GifAnimation)
				{
					baseGif.SetValue(GifAnimation.ZoomProperty, value);
				}
				RefreshSizes();
			}
		}

		/// <summary>
		/// Definition object handed back in every selection, click and drop event.
		/// </summary>
		private StateMachineObjectDefinition thisObjectDefinition;
		public StateMachineObjectDefinition ObjectDefinition
		{
			get { return thisObjectDefinition; }
		}

		bool isObjectSelected = false;
		public bool IsObjectSelected
		{
			get
			{
				return isObjectSelected;
			}
			set
			{
				// Only switches the selection border; raising events is left to the mouse
				// handlers.
				isObjectSelected = value;
				selectedBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}

		bool isMouseOverObject = false;
		public bool IsMouseOverObject
		{
			get
			{
				return isMouseOverObject;
			}
			set
			{
				isMouseOverObject = value;
				mouseOverBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}
		#endregion

		/// <summary>
		/// Sets up a 98 ms poll timer and content autosizing; the remaining state waits for
		/// InitAnimationElement.
		/// </summary>
		public AnimationElement()
		{
			InitializeComponent();
			updateTrack = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
			updateTrack.Interval = TimeSpan.FromMilliseconds(98);
			updateTrack.Tick += new EventHandler(updateTrack_Tick);
			// Start followed by IsEnabled = false leaves the timer created but stopped; Play and
			// the tick handler switch it on through IsEnabled.
			updateTrack.Start();
			updateTrack.IsEnabled = false;
			this.autoSizeByContent = true;
		}
		DispatcherTimer updateTrack;
		/// <summary>
		/// When set, the next mouse-up, double-click or right-click is swallowed and the flag is
		/// cleared.
		/// </summary>
		bool preventClickOnControl = false;
		private bool isLoading = false;
		/// <summary>
		/// Records a CloseAnimation call made during a video load so that it is carried out when
		/// the load finishes.
		/// </summary>
		private bool needToUnload = false;
		private bool allowObjectDrop = false;
		/// <summary>
		/// Path of the single file last offered by a drag; the Drop handler passes it on.
		/// </summary>
		private string draggedItemFullName = "";
		bool autoSizeByContent = false;


		/// <summary>
		/// Passes every argument to InitAnimationElement, which does the full setup.
		/// </summary>
		public AnimationElement(double pVolume, string animationPath, string animationName, int pSizeX, int pSizeY, bool pEnabled,
			string pPlayStatus, string pPlayMode, System.Drawing.Color pBackcolor, decimal pZoom, StateMachineObjectDefinition pThisObjectDefinition,
			ScreenElement.PreviewElementPlacement pInteractionMode, bool pAutoSizeByContent)
		{
			InitAnimationElement(pVolume, animationPath, animationName, pSizeX, pSizeY, pEnabled, pPlayStatus, pPlayMode, pBackcolor, pZoom, pThisObjectDefinition, pInteractionMode, pAutoSizeByContent);
		}


		double originalHeight;
		double originalWidth;
		/// <summary>
		/// Size from the definition; RefreshSizes scales it by zoom and DPI, and ReloadAnimation
		/// restores it before auto zoom.
		/// </summary>
		double definitionSizeY;
		double definitionSizeX;
		/// <summary>
		/// Gates the AnimationOpened and AnimationUpdate reports and the position timer;
		/// LoadAnimation and ReloadAnimation turn it on only for the two playback placements.
		/// </summary>
		bool notifyUpdates = false;
		/// <summary>
		/// Order matters: interactionMode is set before anything that checks it, the size is set
		/// before LoadAnimation so auto zoom fits into it, and Zoom is applied after the load has
		/// started.
		/// </summary>
		public void InitAnimationElement(double pVolume, string animationPath, string animationName, int pSizeX, int pSizeY, bool pEnabled,
			string pPlayStatus, string pPlayMode, System.Drawing.Color pBackcolor, decimal pZoom, StateMachineObjectDefinition pThisObjectDefinition, ScreenElement.PreviewElementPlacement pInteractionMode, bool pAutoSizeByContent)
		{
			InitializeComponent();
			thisObjectDefinition = pThisObjectDefinition;
			// MediaElement's Play, Pause and Stop methods need LoadedBehavior set to Manual, which
			// lets the code drive baseVideo.
			baseVideo.LoadedBehavior = MediaState.Manual;
			autoSizeByContent = pAutoSizeByContent;
			this.interactionMode = pInteractionMode;
			SizeY = pSizeY;
			definitionSizeY = pSizeY;
			SizeX = pSizeX;
			definitionSizeX = pSizeX;
			Enabled = pEnabled;
			BackColor = pBackcolor;
			PlayMode = pPlayMode;
			PlayStatus = pPlayStatus;
			updateTrack = new DispatcherTimer(DispatcherPriority.ApplicationIdle);
			// This poll interval is 980 ms, ten times that of the parameterless constructor.
			updateTrack.Interval = TimeSpan.FromMilliseconds(980);
			updateTrack.Tick += new EventHandler(updateTrack_Tick);
			updateTrack.Start();
			updateTrack.IsEnabled = false;

			notifyUpdates = false;
			// Path and name are joined as they are, so animationPath needs its trailing separator.
			LoadAnimation(animationPath + animationName, pVolume);
			Zoom = pZoom;

			IsObjectSelected = false;
			this.selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
			this.mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
			this.dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;
		}

		/// <summary>
		/// Reloads at the current volume; Volume reads 0–1, so it is scaled back to 0–100.
		/// </summary>
		public void LoadAnimation(string pFullPath)
		{
			LoadAnimation(pFullPath, Volume * 100);
		}

		public void LoadAnimation(string pFullPath, double pVolume)
		{
			// The type must be known first, because the StretchDuration, PlayMode and
			// FullAnimationName setters all branch on it.
			animationType = GigaTouch.GTGlobal.ConversionManager.MediaNameToMediaFormat(pFullPath);
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				// A stretch of 0 leaves SpeedRatio alone, since the video branch needs a value
				// above zero; SpeedRatio is reset to 1 at the end instead.
				StretchDuration = 0;
				Enabled = true;
				BackColor = System.Drawing.Color.Transparent;
				PlayStatus = "Manual";
				PlayMode = "Once";
				baseVideo.UnloadedBehavior = MediaState.Stop;
				notifyUpdates = true;
				playWhenReady = false;
			}
			// A video that was opened before is closed first; if its load is still running, the
			// close is deferred instead.
			if (baseVideo.Source != null)
			{
				CloseAnimation();
			}
			// Set before the path, so a video opens at the requested level, or muted outside the
			// two playback placements.
			Volume = pVolume;
			FullAnimationName = pFullPath;
			// Undoes any SpeedRatio left by an earlier stretch.
			baseVideo.SpeedRatio = 1;
		}

		/// <summary>
		/// Opens the current path again; in the playback placements it restores the definition
		/// size, sets zoom to -1 so the media is fitted to that box again, and turns repeat on.
		/// </summary>
		public void ReloadAnimation()
		{
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				Enabled = true;
				BackColor = System.Drawing.Color.Transparent;
				PlayStatus = "Manual";
				PlayMode = "AutoRepeat";
				notifyUpdates = true;
				zoom = -1;
				Height = definitionSizeY;
				Width = definitionSizeX;
			}
			FullAnimationName = mediaFullName;
		}

		/// <summary>
		/// Stops and releases both players, but only in the two playback placements; elsewhere it
		/// does nothing once no load is pending.
		/// </summary>
		public void CloseAnimation()
		{
			// Writes the current time to the trace listeners.
			Trace.WriteLine(DateTime.Now.ToLongTimeString());
			if (isLoading)
			{
				// Closing now would collide with the pending open; baseVideo_AnimationOpened sees
				// needToUnload, closes, and reloads mediaFullName.
				needToUnload = true;
				return;
			}

			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				needToUnload = false;
				baseVideo.Stop();
				baseVideo.Close();
				actualAnimationState = MediaState.Close;
				baseVideo.Source = null;
				baseGif.SetValue(GifAnimation.AnimatedSourceProperty, null);
				updateTrack.IsEnabled = false;
				isReady = false;
			}
		}

		#region Control events
		/// <summary>
		/// Handles the video element's Loaded event, but acts only for non-video types: it sizes
		/// the box from the natural size and zoom and marks the element ready.
		/// </summary>
		private void baseVideo_Loaded(object sender, RoutedEventArgs e)
		{
			double volumeLevel = Volume;
			try
			{
				if (animationType != GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					// Auto zoom (-1) is resolved here against the current Width and Height before
					// they are overwritten.
					if (zoom == -1)
					{
						zoom = GetAutoZoomFactor();
					}
					Width = originalWidth * (double)zoom;
					Height = originalHeight * (double)zoom;
					isReady = true;
					// Raises AnimationOpened with the MediaElement's reported size and duration,
					// or with duration 0 when none is known.
					if (notifyUpdates)
					{
						if (baseVideo.NaturalDuration.HasTimeSpan)
						{
							AnimationOpened(this, new AnimationOpenedEventArgs(baseVideo.NaturalVideoHeight, baseVideo.NaturalVideoWidth, (int)baseVideo.NaturalDuration.TimeSpan.TotalMilliseconds));
						}
						else
						{
							AnimationOpened(this, new AnimationOpenedEventArgs(baseVideo.NaturalVideoHeight, baseVideo.NaturalVideoWidth, 0));
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// MediaOpened handler, and the only place isLoading is cleared.
		/// </summary>
		private void baseVideo_AnimationOpened(object sender, RoutedEventArgs e)
		{
			double volumeLevel = Volume;
			try
			{
				isLoading = false;
				// A close requested during the load: close now, then reopen the stored path, so
				// the latest FullAnimationName wins.
				if (needToUnload)
				{
					CloseAnimation();
					FullAnimationName = mediaFullName;
				}
				else
				{
					if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
					{
						if (baseVideo.Source != null)
						{
							// Natural size replaces what SizeX and SizeY stored; zoom is resolved
							// here, but the box is not resized.
							originalWidth = baseVideo.NaturalVideoWidth;
							originalHeight = baseVideo.NaturalVideoHeight;

							if (zoom == -1)
							{
								zoom = GetAutoZoomFactor();
							}

							isReady = true;
							if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
							{
								// LoadedBehavior, set through PlayStatus, decides whether playback
								// starts or stays stopped once the media is open; other values do
								// neither.
								switch (baseVideo.LoadedBehavior)
								{
									case MediaState.Play:
										Play();
										break;
									case MediaState.Stop:
										Stop();
										break;
								}
								// A Play call made before the duration was known only set this
								// flag; the request is carried out now.
								if (playWhenReady)
								{
									playWhenReady = false;
									Play();
								}

							}
							if (notifyUpdates)
							{
								if (baseVideo.NaturalDuration.HasTimeSpan)
								{
									// Duration in whole milliseconds, e.g. a 20.5 s clip gives
									// 20,500, or 0 when the media reports no timespan.
									totalFrames = (int)baseVideo.NaturalDuration.TimeSpan.TotalMilliseconds;
									AnimationOpened(this, new AnimationOpenedEventArgs(baseVideo.NaturalVideoHeight, baseVideo.NaturalVideoWidth, (int)baseVideo.NaturalDuration.TimeSpan.TotalMilliseconds));
								}
								else
								{
									totalFrames = 0;
									AnimationOpened(this, new AnimationOpenedEventArgs(baseVideo.NaturalVideoHeight, baseVideo.NaturalVideoWidth, 0));
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseVideo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Clicking the video selects the element in every placement, unlike the
				// control-level handlers.
				IsObjectSelected = true;
				PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseVideo_AnimationEnded(object sender, RoutedEventArgs e)
		{
			AnimationEnded(this, new EventArgs());
		}

		/// <summary>
		/// When a GIF ends, Stop resets its state before the listeners are told, so they see a
		/// stopped element.
		/// </summary>
		private void GifAnimation_GifEnded(object sender, EventArgs e)
		{
			Stop();
			AnimationEnded(this, new EventArgs());
		}

		private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (!preventClickOnControl)
				{
					// Only the main preview marks itself selected; other placements still report
					// the click with the current selection state.
					if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						IsObjectSelected = true;
					}
					PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
				}
				preventClickOnControl = false;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseEnter(object sender, MouseEventArgs e)
		{
			try
			{
				// Hover borders and events exist only in the main screen preview.
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsMouseOverObject = true;
					PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseLeave(object sender, MouseEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					IsMouseOverObject = false;
					PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (!preventClickOnControl)
				{
					if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						IsObjectSelected = true;
					}
					PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
				}
				preventClickOnControl = false;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (!preventClickOnControl)
				{
					if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
					{
						IsObjectSelected = true;
					}
					PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
				}
				preventClickOnControl = false;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		#endregion

		#region Player methods
		/// <summary>
		/// Set when Play is asked for a video whose duration is not yet known;
		/// baseVideo_AnimationOpened consumes it.
		/// </summary>
		bool playWhenReady = false;
		public void Play()
		{
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					if (baseVideo.NaturalDuration.HasTimeSpan)
					{
						// At or past the end, Stop rewinds so that Play starts from the beginning.
						if (baseVideo.Position.TotalMilliseconds >= baseVideo.NaturalDuration.TimeSpan.TotalMilliseconds)
						{
							Stop();
						}
						actualAnimationState = MediaState.Play;
						// The position timer runs only while updates are being reported.
						if (notifyUpdates)
						{
							updateTrack.IsEnabled = true;
						}
						baseVideo.Play();
						baseVideo.Play();
					}
					else
					{
						// An unknown duration means the media has not opened yet, so playback is
						// deferred.
						playWhenReady = true;
					}
				}
				else
				{
					actualAnimationState = MediaState.Play;
					if (notifyUpdates && updateTrack != null)
					{
						updateTrack.IsEnabled = true;
					}
					baseGif.SetValue(GifAnimation.MediaStateProperty, MediaState.Play);
				}
			}
		}

		/// <summary>
		/// Toggles: pauses when playing, otherwise resumes through Play.
		/// </summary>
		public void Pause()
		{
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				Pause(actualAnimationState == MediaState.Play);
			}
		}

		/// <summary>
		/// true pauses only an element that is playing, leaving a paused or stopped one alone;
		/// false always calls Play, which checks the placement itself.
		/// </summary>
		public void Pause(bool valueToSet)
		{
			if (valueToSet)
			{
				if (actualAnimationState == MediaState.Play)
				{
					actualAnimationState = MediaState.Pause;
					if (notifyUpdates && updateTrack != null)
					{
						updateTrack.IsEnabled = false;
					}
					if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
					{
						baseVideo.Pause();
					}
					else
					{
						baseGif.SetValue(GifAnimation.MediaStateProperty, MediaState.Pause);
					}
				}
			}
			else
			{
				Play();
			}
		}

		public void Stop()
		{
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				actualAnimationState = MediaState.Stop;
				if (notifyUpdates)
				{
					updateTrack.IsEnabled = false;
				}
				// Overrides any PlayStatus value, so a later MediaOpened will not start playback
				// and the player stays under code control.
				baseVideo.LoadedBehavior = MediaState.Manual;
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					baseVideo.Stop();
				}
				else
				{
					baseGif.SetValue(GifAnimation.MediaStateProperty, MediaState.Stop);
				}
				if (notifyUpdates)
				{
					//  Reset position.
					if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
					{
						// Reports the position read back from the player after stopping, rather
						// than assuming 0.
						actualFrame = (int)baseVideo.Position.TotalMilliseconds;
						if (AnimationUpdate != null) AnimationUpdate(this, new AnimationUpdateEventArgs((int)baseVideo.Position.TotalMilliseconds));
					}
					else
					{
						// A GIF always reports frame 0 after a stop.
						actualFrame = 0;
						if (AnimationUpdate != null) AnimationUpdate(this, new AnimationUpdateEventArgs(actualFrame));
					}
				}
			}
		}

		/// <summary>
		/// pPosition uses the units the getters expose: 100 ms steps for video (25 becomes 2,500
		/// ms) and a frame index for GIF. A video seek beyond the known duration, or before the
		/// duration is known, is ignored.
		/// </summary>
		public void SeekPosition(double pPosition)
		{
			if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview || interactionMode == ScreenElement.PreviewElementPlacement.PlaylistEditor)
			{
				if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
				{
					if (baseVideo.NaturalDuration.HasTimeSpan && baseVideo.NaturalDuration.TimeSpan.TotalMilliseconds >= pPosition * 100)
					{
						baseVideo.Position = TimeSpan.FromMilliseconds(pPosition * 100);
						actualFrame = (int)(baseVideo.Position.TotalMilliseconds);
						if (AnimationUpdate != null) AnimationUpdate(this, new AnimationUpdateEventArgs((int)baseVideo.Position.TotalMilliseconds));
					}
				}
				else
				{
					// Sets the frame, then raises RefreshProperties so the GIF publishes its new
					// position through AnimationUpdateProperty.
					baseGif.SetValue(GifAnimation.SeekPositionProperty, new IntBool((int)pPosition));

					AnimationUpdateEventArgs eventArgs = null;
					baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, true);
					eventArgs = (AnimationUpdateEventArgs)baseGif.GetValue(GifAnimation.AnimationUpdateProperty);
					if (eventArgs != null)
					{
						actualFrame = eventArgs.ActualFrame;
						if (AnimationUpdate != null) AnimationUpdate(this, eventArgs);
					}
				}
			}
		}
		#endregion

		#region Update timeline
		/// <summary>
		/// Polls the position while media plays. The timer is switched off while the tick works and
		/// back on at the end, so an exception leaves it off; for GIFs it stays off once the GIF
		/// reports Stop, which ends polling without a Stop call.
		/// </summary>
		private void updateTrack_Tick(object sender, EventArgs e)
		{
			try
			{
				if (notifyUpdates && updateTrack.IsEnabled)
				{
					updateTrack.IsEnabled = false;
					if (animationType == GigaTouchGlobal.AnimationType.VideoAnimation)
					{
						baseVideo.Play();
						actualFrame = (int)(baseVideo.Position.TotalMilliseconds);
						if (AnimationUpdate != null) AnimationUpdate(this, new AnimationUpdateEventArgs(actualFrame));
						updateTrack.IsEnabled = true;
					}
					else
					{
						AnimationUpdateEventArgs eventArgs = null;
						baseGif.SetValue(GifAnimation.RefreshPropertiesProperty, true);
						eventArgs = (AnimationUpdateEventArgs)baseGif.GetValue(GifAnimation.AnimationUpdateProperty);
						if (eventArgs != null)
						{
							actualFrame = eventArgs.ActualFrame;
							if (AnimationUpdate != null) AnimationUpdate(this, eventArgs);
						}
						if ((MediaState)baseGif.GetValue(GifAnimation.MediaStateProperty) != MediaState.Stop)
						{
							updateTrack.IsEnabled = true;
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion

		#region Animation File Events
		public event EventHandler<AnimationOpenedEventArgs> AnimationOpened;
		/// <summary>
		/// Raises AnimationOpened for callers outside the class; exceptions thrown by its handlers
		/// are logged and not passed on, as in the other On* methods below.
		/// </summary>
		public virtual void OnMediaOpened(AnimationOpenedEventArgs e)
		{
			try
			{
				if (AnimationOpened != null) AnimationOpened(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<EventArgs> AnimationEnded;
		public virtual void OnAnimationEnded(EventArgs e)
		{
			try
			{
				if (AnimationEnded != null) AnimationEnded(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public event EventHandler<AnimationUpdateEventArgs> AnimationUpdate;
		public virtual void OnMediaUpdate(AnimationUpdateEventArgs e)
		{
			try
			{
				if (AnimationUpdate != null) AnimationUpdate(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion

		#region Control Events
		internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
		internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
		{
			try
			{
				if (PreviewObjectValueChanged != null) PreviewObjectValueChanged(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
		internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
		{
			try
			{
				if (PreviewObjectRightClick != null) PreviewObjectRightClick(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
		internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
		{
			try
			{
				if (PreviewObjectDoubleClicked != null) PreviewObjectDoubleClicked(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;
		internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
		{
			try
			{
				if (PreviewObjectDrop != null) PreviewObjectDrop(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion

		#region Drag & Drop

		/// <summary>
		/// Box size is definition size × zoom (only when applyZoomToAnimationBox is true) × DPI
		/// factor, and a zoom of 0 or less, including the -1 marker, counts as 1. Example:
		/// definition width 200, zoom 1.5 and DpiXFactor 1 give Width 300. The video element uses
		/// the natural size instead, once a source is set.
		/// </summary>
		private void RefreshSizes()
		{
			Height = definitionSizeY * (applyZoomToAnimationBox ? (double)(zoom > 0 ? zoom : 1) : 1) * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
			Width = definitionSizeX * (applyZoomToAnimationBox ? (double)(zoom > 0 ? zoom : 1) : 1) * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
			if (baseVideo.Source != null)
			{
				baseVideo.Height = originalHeight * (double)(zoom > 0 ? zoom : 1) * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
				baseVideo.Width = originalWidth * (double)(zoom > 0 ? zoom : 1) * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
			}
			selectedBorder.Width = Width;
			mouseOverBorder.Width = Width;
			dragOverBorder.Width = Width;
			selectedBorder.Height = Height;
			mouseOverBorder.Height = Height;
			dragOverBorder.Height = Height;
		}

		private void baseControl_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					dragOverBorder.Visibility = System.Windows.Visibility.Visible;
				}
				List<string> draggedFiles = new List<string>();
				// The drag effect is reset to None; the check below only records whether a later
				// drop may be forwarded.
				e.Effects = DragDropEffects.None;
				if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop, false))
				{
					// Stored for Drop, because the data is checked only on entry.
					allowObjectDrop = AllowObjectDrop(e);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_DragLeave(object sender, DragEventArgs e)
		{
			dragOverBorder.Visibility = System.Windows.Visibility.Hidden;
		}

		private void baseControl_DragOver(object sender, DragEventArgs e)
		{
		}

		private void baseControl_Drop(object sender, DragEventArgs e)
		{
			dragOverBorder.Visibility = System.Windows.Visibility.Hidden;
			try
			{
				// Forwarded only if DragEnter accepted the data and this is the main preview; the
				// flag is cleared on every drop.
				if (allowObjectDrop && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
				{
					PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(thisObjectDefinition, draggedItemFullName));
				}
				allowObjectDrop = false;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Accepts exactly one dropped file whose folder exists and whose extension is a supported
		/// animation format, and treats any exception as a refusal. The path is kept in
		/// draggedItemFullName even when it is refused.
		/// </summary>
		private bool AllowObjectDrop(DragEventArgs e)
		{
			bool returnValue = false;
			string[] draggedFiles = null;
			try
			{
				draggedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (draggedFiles != null)
				{
					if (draggedFiles.Length == 1)
					{
						returnValue = true;
						draggedItemFullName = draggedFiles[0];
						if (!Directory.Exists(Path.GetDirectoryName(draggedFiles[0])))
						{
							returnValue = false;
						}
						if (!GigaTouchGlobal.IsSupportedAnimationFormat(SystemUtil.GetFileExtension(draggedItemFullName)))
						{
							returnValue = false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
				returnValue = false;
			}
			return returnValue;
		}



		#endregion


		/// <summary>
		/// Finds the zoom that fits the natural size inside the current Width and Height. Each loop
		/// starts at box ÷ natural size and shrinks the box by 5 while the scaled media would
		/// exceed it in both directions; the first pass already gives exactly the box width (or
		/// height), so the loop normally ends there. The smaller factor wins: a 400×300 box and
		/// 800×400 media give zoomX 0.5 and zoomY 0.75, so 0.5, or 400×200. A zero natural size
		/// returns 1.
		/// </summary>
		private decimal GetAutoZoomFactor()
		{
			double returnValue = 1.0;
			int testRange = 5;
			int offsetToCorrect = 0;
			double zoomX = -1;
			double zoomY = -1;

			double currentAdaptHeight = -1;
			double currentAdaptWidth = -1;


			if ((originalWidth != 0) && (originalHeight != 0))
			{
				currentAdaptHeight = Height;
				currentAdaptWidth = Width;
				offsetToCorrect = 0;
				do
				{
					zoomX = ((Width - offsetToCorrect) / originalWidth);
					offsetToCorrect += testRange;
				} while ((zoomX * originalWidth > currentAdaptWidth) && (zoomX * originalHeight > currentAdaptHeight));
				offsetToCorrect = 0;
				do
				{
					zoomY = ((Height - offsetToCorrect) / originalHeight);
					offsetToCorrect += testRange;
				} while ((zoomY * originalWidth > currentAdaptWidth) && (zoomY * originalHeight > currentAdaptHeight));
				if (Math.Abs(zoomX) > Math.Abs(zoomY))
				{
					returnValue = zoomY;
				}
				else
				{
					returnValue = zoomX;
				}

			}
			return (decimal)returnValue;
		}

		/// <summary>
		/// Switches the hosting window to software rendering, which applies to the whole HwndSource
		/// and not only to this control; if there is no HwndSource, the cast gives null and the
		/// error is logged.
		/// </summary>
		private void baseControl_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				(PresentationSource.
					FromVisual(this) as HwndSource).
					CompositionTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Keeps every layer, the background, both players and the three borders, at the
			// control's own size.
			BackgroundRect.Width = Width;
			contentCanvas.Height = Height;
			baseVideo.Width = Width;
			baseGif.Width = Width;
			selectedBorder.Width = Width;
			mouseOverBorder.Width = Width;
			dragOverBorder.Width = Width;

			contentCanvas.Height = Height;
			BackgroundRect.Height = Height;
			baseVideo.Height = Height;
			baseGif.Height = Height;
			selectedBorder.Height = Height;
			mouseOverBorder.Height = Height;
			dragOverBorder.Height = Height;
		}

		private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Mirrors the enabled state onto both players.
			baseVideo.IsEnabled = IsEnabled;
			baseGif.IsEnabled = IsEnabled;
		}

		/// <summary>
		/// Detaches the event handlers, clears the bindings and border brushes, and drops both
		/// sources; returns Ok, or the code WriteException gives for a failure.
		/// </summary>
		public GigaTouchGlobal.RetCodes Unload()
		{
			GigaTouchGlobal.RetCodes returnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				selectedBorder.BorderBrush = null;
				mouseOverBorder.BorderBrush = null;
				dragOverBorder.BorderBrush = null;
				baseVideo.Loaded -= new RoutedEventHandler(baseVideo_Loaded);
				baseVideo.MediaOpened -= new RoutedEventHandler(baseVideo_AnimationOpened);
				baseVideo.MouseLeftButtonDown -= new MouseButtonEventHandler(baseVideo_MouseLeftButtonDown);
				baseVideo.MediaEnded -= new RoutedEventHandler(baseVideo_AnimationEnded);
				baseControl.MouseLeftButtonUp -= new MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
				baseControl.MouseEnter -= new MouseEventHandler(baseControl_MouseEnter);
				baseControl.MouseLeave -= new MouseEventHandler(baseControl_MouseLeave);
				baseControl.MouseDoubleClick -= new MouseButtonEventHandler(baseControl_MouseDoubleClick);
				baseControl.MouseRightButtonUp -= new MouseButtonEventHandler(baseControl_MouseRightButtonUp);
				baseControl.DragEnter -= new DragEventHandler(baseControl_DragEnter);
				baseControl.DragLeave -= new DragEventHandler(baseControl_DragLeave);
				baseControl.DragOver -= new DragEventHandler(baseControl_DragOver);
				baseControl.Drop -= new DragEventHandler(baseControl_Drop);
				baseControl.Loaded -= new RoutedEventHandler(baseControl_Loaded);
				GifAnimation.GifEnded -= GifAnimation_GifEnded;
				BindingOperations.ClearAllBindings(baseControl);
				BindingOperations.ClearAllBindings(BackgroundRect);
				BindingOperations.ClearAllBindings(baseVideo);
				BindingOperations.ClearAllBindings(baseGif);
				BindingOperations.ClearAllBindings(selectedBorder);
				BindingOperations.ClearAllBindings(mouseOverBorder);
				BindingOperations.ClearAllBindings(dragOverBorder);
				BindingOperations.ClearAllBindings(this);
				baseVideo.Source = null;
				baseGif.Source = null;
			}
			catch (Exception ex)
			{
				returnValue = GigaTouchGlobal.WriteException(ex);
			}
			return returnValue;
		}
	}
}
