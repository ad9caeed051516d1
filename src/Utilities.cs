/*
 * Small helpers: null-or-empty checks, written as extension methods for string lists and strings,
 * and a routine that draws an image scaled into a new bitmap of a given size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ELVELIA
{
    public static class Utilities
    {
        //Check if list is null or empty
        public static Boolean IsNullOrEmpty(this List<string> list)
        {
            // As an extension method, it can be called on a null reference and returns true
            // instead of throwing.
            return (list == null || list.Count == 0);
        }
        //Check if string is null or empty
        public static Boolean IsNullOrEmpty(this string str)
        {
            return (str == null || str == "");
        }

        //Resize image
       public static System.Drawing.Bitmap ResizeImage(System.Drawing.Image image, int width, int height)                
        {
            // rectangles
            Rectangle destRect = new Rectangle(0, 0, width, height);
            // The source is stretched to exactly width by height, with no aspect ratio kept; the
            // caller owns the returned bitmap and must dispose of it.
            Bitmap destImage = new System.Drawing.Bitmap(width, height);

            destImage.SetResolution(200.00f, 200.00f);

            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(destImage))
            {
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                using (var wrapMode = new System.Drawing.Imaging.ImageAttributes())
                {
                    // Mirroring at the edges keeps the bicubic filter from blending in pixels from
                    // outside the image, which would show as a faint border.
                    wrapMode.SetWrapMode(System.Drawing.Drawing2D.WrapMode.TileFlipXY);
                    g.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
                }
            }

            return destImage;
        }

    }
}
