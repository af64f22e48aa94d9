using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors.ScreenPreviewer
{
	/// <summary>
	/// Plays an animated GIF inside an Image through attached properties. Setting AnimatedSource
	/// decodes the file and composes its frames once; a timer per Image then steps them while
	/// MediaState is Play. Positions are frame indices, durations are in hundredths of a second
	/// (the unit of the GIF frame delays).
	/// </summary>
	public static class GifAnimation
	{
		/// <summary>
		/// Raised when a GIF that does not repeat has shown its last frame. The sender is the Image.
		/// </summary>
		public static event EventHandler GifEnded;

		/// <summary>Full path of the GIF file; null clears the Image.</summary>
		public static readonly DependencyProperty AnimatedSourceProperty = DependencyProperty.RegisterAttached("AnimatedSource", typeof(string), typeof(GifAnimation), new PropertyMetadata(null, AnimatedSource_Changed));

		/// <summary>Zoom factor: the Image is sized to the GIF size times this value.</summary>
		public static readonly DependencyProperty ZoomProperty = DependencyProperty.RegisterAttached("Zoom", typeof(decimal), typeof(GifAnimation), new PropertyMetadata(1.0M, Zoom_Changed));

		/// <summary>
		/// Length of the whole animation in hundredths of a second. The frame delays are scaled so
		/// they add up to it. A value of 0 or less is replaced by the GIF's own length when the
		/// source is loaded.
		/// </summary>
		public static readonly DependencyProperty StretchedDurationProperty = DependencyProperty.RegisterAttached("StretchedDuration", typeof(double), typeof(GifAnimation), new PropertyMetadata(-1.0));

		/// <summary>When true, only the first frame of the GIF is loaded.</summary>
		public static readonly DependencyProperty LoadSingleFrameProperty = DependencyProperty.RegisterAttached("LoadSingleFrame", typeof(bool), typeof(GifAnimation), new PropertyMetadata(false));

		/// <summary>When true, the animation starts again from the first frame after the last one.</summary>
		public static readonly DependencyProperty RepeatProperty = DependencyProperty.RegisterAttached("Repeat", typeof(bool), typeof(GifAnimation), new PropertyMetadata(false));

		/// <summary>
		/// Play, Pause or Stop. Stop also goes back to the first frame; a GIF that does not repeat
		/// sets it to Stop by itself after its last frame.
		/// </summary>
		public static readonly DependencyProperty MediaStateProperty = DependencyProperty.RegisterAttached("MediaState", typeof(MediaState), typeof(GifAnimation), new PropertyMetadata(MediaState.Stop, MediaState_Changed));

		/// <summary>Frame to show (IntValue). A new IntBool is set for every seek.</summary>
		public static readonly DependencyProperty SeekPositionProperty = DependencyProperty.RegisterAttached("SeekPosition", typeof(IntBool), typeof(GifAnimation), new PropertyMetadata(null, SeekPosition_Changed));

		/// <summary>
		/// Set to true to apply the zoom and duration again; AnimationOpened and AnimationUpdate
		/// then hold the current values.
		/// </summary>
		public static readonly DependencyProperty RefreshPropertiesProperty = DependencyProperty.RegisterAttached("RefreshProperties", typeof(bool), typeof(GifAnimation), new PropertyMetadata(false, RefreshProperties_Changed));

		/// <summary>Size and frame count of the loaded GIF (null when none is loaded).</summary>
		public static readonly DependencyProperty AnimationOpenedProperty = DependencyProperty.RegisterAttached("AnimationOpened", typeof(AnimationOpenedEventArgs), typeof(GifAnimation), new PropertyMetadata(null));

		/// <summary>Frame shown at the moment.</summary>
		public static readonly DependencyProperty AnimationUpdateProperty = DependencyProperty.RegisterAttached("AnimationUpdate", typeof(AnimationUpdateEventArgs), typeof(GifAnimation), new PropertyMetadata(null));

		private static readonly DependencyProperty PlayerProperty = DependencyProperty.RegisterAttached("Player", typeof(GifPlayer), typeof(GifAnimation), new PropertyMetadata(null));

		/// <summary>
		/// Frames and play position of the GIF loaded in one Image.
		/// </summary>
		private class GifPlayer
		{
			public Image Image;
			public List<BitmapSource> Frames = new List<BitmapSource>();
			public List<int> Delays = new List<int>();
			public int NaturalDuration;
			public int Width;
			public int Height;
			public int CurrentFrame;
			public DispatcherTimer Timer;
		}

		#region Property changes
		private static void AnimatedSource_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			try
			{
				Image image = d as Image;
				if (image == null) return;

				GifPlayer oldPlayer = (GifPlayer)image.GetValue(PlayerProperty);
				if (oldPlayer != null)
				{
					oldPlayer.Timer.Stop();
				}
				image.SetValue(PlayerProperty, null);
				image.SetValue(AnimationOpenedProperty, null);
				image.SetValue(AnimationUpdateProperty, null);
				image.Source = null;

				string fileName = e.NewValue as string;
				if (string.IsNullOrEmpty(fileName)) return;

				GifPlayer player = LoadGif(image, fileName, (bool)image.GetValue(LoadSingleFrameProperty));
				image.SetValue(PlayerProperty, player);

				if ((double)image.GetValue(StretchedDurationProperty) <= 0)
				{
					image.SetValue(StretchedDurationProperty, (double)player.NaturalDuration);
				}
				ApplyZoom(image, player);
				image.SetValue(AnimationOpenedProperty, new AnimationOpenedEventArgs(player.Height, player.Width, player.Frames.Count));
				ShowFrame(player, 0);

				if ((MediaState)image.GetValue(MediaStateProperty) == MediaState.Play)
				{
					StartTimer(player);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private static void Zoom_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GifPlayer player = (GifPlayer)d.GetValue(PlayerProperty);
			if (player != null)
			{
				ApplyZoom(player.Image, player);
			}
		}

		private static void MediaState_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			try
			{
				GifPlayer player = (GifPlayer)d.GetValue(PlayerProperty);
				if (player == null) return;

				switch ((MediaState)e.NewValue)
				{
					case MediaState.Play:
						StartTimer(player);
						break;
					case MediaState.Stop:
						player.Timer.Stop();
						ShowFrame(player, 0);
						break;
					default:
						player.Timer.Stop();
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private static void SeekPosition_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GifPlayer player = (GifPlayer)d.GetValue(PlayerProperty);
			IntBool position = e.NewValue as IntBool;
			if (player != null && position != null)
			{
				ShowFrame(player, Math.Max(0, Math.Min(position.IntValue, player.Frames.Count - 1)));
			}
		}

		private static void RefreshProperties_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			GifPlayer player = (GifPlayer)d.GetValue(PlayerProperty);
			if (player != null && (bool)e.NewValue)
			{
				ApplyZoom(player.Image, player);
				if (player.Timer.IsEnabled)
				{
					player.Timer.Interval = FrameInterval(player, player.CurrentFrame);
				}
				d.SetValue(AnimationOpenedProperty, new AnimationOpenedEventArgs(player.Height, player.Width, player.Frames.Count));
				d.SetValue(AnimationUpdateProperty, new AnimationUpdateEventArgs(player.CurrentFrame));
			}
		}
		#endregion

		#region Playing
		private static void StartTimer(GifPlayer player)
		{
			player.Timer.Interval = FrameInterval(player, player.CurrentFrame);
			player.Timer.Start();
		}

		private static void Timer_Tick(GifPlayer player)
		{
			try
			{
				int nextFrame = player.CurrentFrame + 1;
				if (nextFrame >= player.Frames.Count)
				{
					if (!(bool)player.Image.GetValue(RepeatProperty))
					{
						// The animation reports Stop (back on the first frame), which also ends the
						// progress polling of its element.
						player.Image.SetValue(MediaStateProperty, MediaState.Stop);
						if (GifEnded != null) GifEnded(player.Image, EventArgs.Empty);
						return;
					}
					nextFrame = 0;
				}
				ShowFrame(player, nextFrame);
				player.Timer.Interval = FrameInterval(player, nextFrame);
			}
			catch (Exception ex)
			{
				player.Timer.Stop();
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private static void ShowFrame(GifPlayer player, int pFrame)
		{
			if (player.Frames.Count == 0) return;

			player.CurrentFrame = pFrame;
			player.Image.Source = player.Frames[pFrame];
			player.Image.SetValue(AnimationUpdateProperty, new AnimationUpdateEventArgs(pFrame));
		}

		/// <summary>
		/// Delay of a frame, scaled so the frames add up to StretchedDuration. A 10/100 s frame of
		/// a 100/100 s GIF stretched to 200 lasts 200 ms.
		/// </summary>
		private static TimeSpan FrameInterval(GifPlayer player, int pFrame)
		{
			double delay = player.Delays[pFrame];
			double stretchedDuration = (double)player.Image.GetValue(StretchedDurationProperty);
			if (stretchedDuration > 0 && player.NaturalDuration > 0)
			{
				delay = delay * stretchedDuration / player.NaturalDuration;
			}
			return TimeSpan.FromMilliseconds(Math.Max(10, delay * 10));
		}

		private static void ApplyZoom(Image image, GifPlayer player)
		{
			double zoom = (double)(decimal)image.GetValue(ZoomProperty);
			image.Stretch = Stretch.Fill;
			image.Width = player.Width * zoom;
			image.Height = player.Height * zoom;
		}
		#endregion

		#region Loading
		/// <summary>
		/// Decodes the GIF and composes every frame on the full logical screen: each frame is drawn
		/// at its offset over what the previous frame left, following its disposal method (2 clears
		/// the frame area, 3 restores the picture from before the frame).
		/// </summary>
		private static GifPlayer LoadGif(Image image, string pFileName, bool pSingleFrame)
		{
			GifBitmapDecoder decoder = new GifBitmapDecoder(new Uri(pFileName, UriKind.Absolute), BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
			GifPlayer player = new GifPlayer();
			player.Image = image;
			player.Width = decoder.Frames[0].PixelWidth;
			player.Height = decoder.Frames[0].PixelHeight;
			try
			{
				player.Width = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Width"));
				player.Height = Convert.ToInt32(decoder.Metadata.GetQuery("/logscrdesc/Height"));
			}
			catch (Exception)
			{
				// No logical screen data: the first frame gives the size.
			}

			Rect fullRect = new Rect(0, 0, player.Width, player.Height);
			BitmapSource background = null;
			int frameCount = pSingleFrame ? 1 : decoder.Frames.Count;
			for (int i = 0; i < frameCount; i++)
			{
				BitmapFrame frame = decoder.Frames[i];
				BitmapMetadata metadata = frame.Metadata as BitmapMetadata;
				Rect frameRect = new Rect(MetadataValue(metadata, "/imgdesc/Left", 0), MetadataValue(metadata, "/imgdesc/Top", 0), frame.PixelWidth, frame.PixelHeight);
				int delay = MetadataValue(metadata, "/grctlext/Delay", 10);
				int disposal = MetadataValue(metadata, "/grctlext/Disposal", 0);

				BitmapSource composed = Render(player, background, null, frame, frameRect);
				player.Frames.Add(composed);
				// Browsers show frames without a delay for 1/10 s; the same is done here.
				player.Delays.Add(delay > 0 ? delay : 10);

				if (disposal == 2)
				{
					background = Render(player, composed, new CombinedGeometry(GeometryCombineMode.Exclude, new RectangleGeometry(fullRect), new RectangleGeometry(frameRect)), null, frameRect);
				}
				else if (disposal != 3)
				{
					background = composed;
				}
			}
			foreach (int delay in player.Delays)
			{
				player.NaturalDuration += delay;
			}

			player.Timer = new DispatcherTimer(DispatcherPriority.Render, image.Dispatcher);
			player.Timer.Tick += (sender, e) => Timer_Tick(player);
			return player;
		}

		private static BitmapSource Render(GifPlayer player, BitmapSource pBackground, Geometry pBackgroundClip, BitmapSource pFrame, Rect pFrameRect)
		{
			DrawingVisual visual = new DrawingVisual();
			using (DrawingContext context = visual.RenderOpen())
			{
				if (pBackground != null)
				{
					if (pBackgroundClip != null) context.PushClip(pBackgroundClip);
					context.DrawImage(pBackground, new Rect(0, 0, player.Width, player.Height));
					if (pBackgroundClip != null) context.Pop();
				}
				if (pFrame != null)
				{
					context.DrawImage(pFrame, pFrameRect);
				}
			}
			RenderTargetBitmap bitmap = new RenderTargetBitmap(player.Width, player.Height, 96, 96, PixelFormats.Pbgra32);
			bitmap.Render(visual);
			bitmap.Freeze();
			return bitmap;
		}

		private static int MetadataValue(BitmapMetadata pMetadata, string pQuery, int pDefault)
		{
			if (pMetadata == null || !pMetadata.ContainsQuery(pQuery)) return pDefault;
			return Convert.ToInt32(pMetadata.GetQuery(pQuery));
		}
		#endregion
	}
}
