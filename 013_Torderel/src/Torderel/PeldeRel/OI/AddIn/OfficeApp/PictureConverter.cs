/*
 * Converts between GDI+ images or icons and OLE IPictureDisp objects through AxHost's protected
 * static conversion helpers, which this class can reach only because it derives from AxHost. Every
 * member is static, and the private constructor means the class is never instantiated.
 */
using System.Drawing;
using stdole;

namespace Torderel.PeldeRel.OI.AddIn.OfficeApp
{
    /// <summary class="code">
    /// Syntactic sugar: Converts between GDI+.NET and OLE picture objects.
    /// </summary>
    internal class PictureConverter : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// The empty class id satisfies AxHost's constructor; the constructor is private and never
        /// called, so no control is ever created.
        /// </summary>
        private PictureConverter() : base(string.Empty)
        {
        }

        /// <summary class="code">
        /// Convert a GDI+ <code>Image</code> object to an OLE <code>stdole.IPictureDisp</code> object.
        /// </summary>
        /// <param name="image">Image object to convert.</param>
        /// <returns>The converted object.</returns>
        public static IPictureDisp ImageToPictureDisp(System.Drawing.Image image)
        {
            // AxHost returns the picture as object, so it is cast to the IPictureDisp interface
            // declared in the stdole namespace.
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }


        /// <summary class="code">
        /// Convert a GDI+ <code>Image</code> that the caller no longer needs, such as a fresh copy from
        /// the resources, and dispose it; the OLE picture keeps its own copy.
        /// </summary>
        /// <param name="image">Image object to convert and dispose.</param>
        /// <returns>The converted object.</returns>
        public static IPictureDisp TemporaryImageToPictureDisp(System.Drawing.Image image)
        {
            using (image)
            {
                return ImageToPictureDisp(image);
            }
        }


        /// <summary class="code">
        /// Convert a GDI+ <code>Icon</code> object to an OLE <code>stdole.IPictureDisp</code> object.
        /// </summary>
        /// <param name="icon">Icon object to convert.</param>
        /// <returns>The converted object.</returns>
        public static IPictureDisp IconToPictureDisp(Icon icon)
        {
            // Icons have no direct conversion, so the icon is first rendered into a new Bitmap and
            // then goes the image path.
            return TemporaryImageToPictureDisp(icon.ToBitmap());
        }


        /// <summary class="code">
        /// Convert an OLE <code>stdole.IPictureDisp</code> object to a GDI+ <code>Image</code> object.
        /// </summary>
        /// <param name="picture">Image object to convert.</param>
        /// <returns>The converted object.</returns>
        public static Image PictureDispToImage(IPictureDisp picture)
        {
            // Reverse direction, delegating to AxHost's helper.
            return GetPictureFromIPicture(picture);
        }
    }
}
