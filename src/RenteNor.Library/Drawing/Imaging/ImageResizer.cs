using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace RenteNor.Library.Drawing.Imaging {
	public sealed class ImageResizer {
		// Constructors /////////////////////////////
		private ImageResizer() { }

		/// <summary>
		/// Rescales and resizes to optimal bounds (given the original image).
		/// </summary>
		/// <param name="image"></param>
		/// <param name="optimalSize"></param>
		/// <returns></returns>
		public static Bitmap ScaleOptimal(Image image, Size optimalSize) {
			// Scales by the relatively larger side so the result fits inside optimalSize on both
			// axes. E.g. 800x600 into 400x400: 1.33 > 1, so scale is 0.5, giving 400x300. Smaller
			// images are enlarged, e.g. 200x100 becomes 400x200.
			float scale;
			// scale the image so that it might fit the optimal size, then correct the
			// aspect ratio by correcting the minor measurement.
			if ((float) image.Width / (float) image.Height > (float) optimalSize.Width / (float) optimalSize.Height)
				scale = (float) optimalSize.Width / (float) image.Width;
			else
				scale = (float) optimalSize.Height / (float) image.Height;

			// recompute the target size, smaller images included, so that the aspect ratio is kept
			optimalSize = new Size((int)(image.Width * scale), (int)(image.Height * scale));

			return Resize(
				image,
				optimalSize,
				SmoothingMode.HighQuality,
				InterpolationMode.HighQualityBicubic,
				PixelOffsetMode.HighQuality
			);
		}

		/// <summary>
		/// Resizes an image to given size
		/// </summary>
		/// <param name="image"></param>
		/// <param name="newSize"></param>
		/// <returns></returns>
		public static Bitmap Resize(Image image, Size newSize) {
			return Resize(image, newSize,
				SmoothingMode.HighQuality,
				InterpolationMode.HighQualityBicubic,
				PixelOffsetMode.HighQuality
			);
		}

		/// <summary>
		/// Resizes an image to a specific width, automatically determining height to adjust accordingly
		/// </summary>
		/// <param name="image"></param>
		/// <param name="width"></param>
		/// <returns></returns>
		public static Bitmap ScaleHeight(Image image, int width) {
			// E.g. a 1000x750 image at width 400: scale 0.4, height 300.
			float scale = (float) width / (float)image.Width;
			Size newSize = new Size(width, (int)(scale * image.Height));

			return Resize(image, newSize,
				SmoothingMode.HighQuality,
				InterpolationMode.HighQualityBicubic,
				PixelOffsetMode.HighQuality
			);
		}

		/// <summary>
		/// Resizes an image to a specific width, automatically determining height to adjust accordingly,
		/// allowing custom smoothing, interpolation, and pixel offset modes.
		/// </summary>
		/// <param name="image"></param>
		/// <param name="width"></param>
		/// <returns></returns>
		public static Bitmap ScaleHeight(Image image, int width,
			SmoothingMode smoothingMode,
			InterpolationMode interpolationMode,
			PixelOffsetMode pixelOffsetMode) {

			float scale = (float) width / (float)image.Width;
			Size newSize = new Size(width, (int)(scale * image.Height));

			return Resize(image, newSize,
				smoothingMode,
				interpolationMode,
				pixelOffsetMode
			);
		}

		/// <summary>
		/// Resizes an image, allowing custom smoothing, interpolation, and pixel offset modes.
		/// </summary>
		/// <param name="image"></param>
		/// <param name="newSize"></param>
		/// <returns></returns>
		public static Bitmap Resize(Image image, Size newSize,
				SmoothingMode smoothingMode,
				InterpolationMode interpolationMode,
				PixelOffsetMode pixelOffsetMode) {
			// validate input
			if (image == null)
				throw new ArgumentNullException("image");

			// The caller owns the returned bitmap and must dispose it. It uses the default 32bpp
			// ARGB format whatever the source format.
			Bitmap newImage = new Bitmap(newSize.Width, newSize.Height);

			using (Graphics graphics = Graphics.FromImage(newImage)) {
				graphics.SmoothingMode = smoothingMode;
				graphics.InterpolationMode = interpolationMode;
				graphics.PixelOffsetMode = pixelOffsetMode;

				// finally draw the image
				graphics.DrawImage(
					image,
					new Rectangle(0, 0, newSize.Width, newSize.Height),
					new Rectangle(0, 0, image.Width, image.Height),
					GraphicsUnit.Pixel
				);

				// preserve EXIF and other meta data from the image
				if (image.PropertyItems != null) {
					// Metadata is copied as-is, so any tags describing the original dimensions
					// keep the source values.
					for (int i = 0; i < image.PropertyItems.Length; i++) {
						try {
							newImage.SetPropertyItem(image.PropertyItems[i]);
						} catch (NotSupportedException) {
							// the platform refuses this item (libgdiplus sets none on a new bitmap): resize without it
						}
					}
				}
			}

			return newImage;
		}
	}
}
