using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace RenteNor.Library.Drawing.Imaging {
	/// <summary>
	/// Helper class to aid in serializing images to output streams.
	/// </summary>
	public sealed class ImageWriter {
		// Constructor is private to avoid instantiation.
		private ImageWriter() { }

		/// <summary>
		/// Writes a .JPG to the supplied output stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="image"></param>
		/// <param name="quality"></param>
		/// <param name="colorDepth"></param>
		public static void WriteAsJpeg(Stream stream, Image image, long quality, long colorDepth) {
			Write(stream, image, "image/jpeg", quality, colorDepth);
		}

		/// <summary>
		/// Writes a .GIF to the supplied output stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="image"></param>
		/// <param name="quality"></param>
		/// <param name="colorDepth"></param>
		public static void WriteAsGif(Stream stream, Image image, long quality, long colorDepth) {
			Write(stream, image, "image/gif", quality, colorDepth);
		}

		/// <summary>
		/// Writes a .PNG to the supplied output stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="image"></param>
		/// <param name="quality"></param>
		/// <param name="colorDepth"></param>
		public static void WriteAsPng(Stream stream, Image image, long quality, long colorDepth) {
			Write(stream, image, "image/png", quality, colorDepth);
		}

		/// <summary>
		/// Writes an image to the output stream, as specified by a custom mime-type.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="image"></param>
		/// <param name="mimeType"></param>
		/// <param name="quality"></param>
		/// <param name="colorDepth"></param>
		public static void Write(Stream stream, Image image, string mimeType, long quality, long colorDepth) {
			// Get the image encoders
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();

			// Find the correct image codec
			ImageCodecInfo imageCodecInfo = null;
			// The MIME match ignores case, and the first matching encoder is used.
			for (int i = 0; i < encoders.Length; i++) {
				ImageCodecInfo enc = encoders[i];
				if (String.Compare(enc.MimeType, mimeType, StringComparison.InvariantCultureIgnoreCase) == 0) {
					imageCodecInfo = enc;
					break;
				}
			}

			// An unknown type throws before anything is written to the stream.
			if (imageCodecInfo == null)
				throw new InvalidOperationException(String.Format("Codec not supported - not Codec exists for the MIME type \"{0}\".", mimeType));

			using (EncoderParameters encoderParams = new EncoderParameters(2)) {
				// Both values reach the codec unchecked; for JPEG, quality is normally 0 to 100.
				encoderParams.Param[0] = new EncoderParameter(Encoder.Quality, quality);
				encoderParams.Param[1] = new EncoderParameter(Encoder.ColorDepth, colorDepth);

				// The stream is neither closed nor rewound; it stays with the caller, positioned
				// after the image.
				image.Save(stream, imageCodecInfo, encoderParams);
			}
		}

	}
}
