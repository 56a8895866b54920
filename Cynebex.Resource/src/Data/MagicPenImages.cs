/*
 * Supplies two fixed galleries of pen images as name and URI pairs. Each list is built on first
 * access from a hard-coded set of file base names, which are turned into pack URIs into this
 * assembly's resources. The same collection instance is returned on every later read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cynebex.Resource.Data
{
    

    /// <summary>
    /// One gallery entry; Name is the file base name that was used to build ImageUri, so it also
    /// serves as a key.
    /// </summary>
    public class MagicPenImageItem
    {
        public string Name { get; set; }
        public Uri ImageUri { get; set; }
        public MagicPenImageItem(string name, Uri imageUri)
        {
            Name = name;
            ImageUri = imageUri;
        }
    }

    public static class MagicPenImages
    {
        private static ICollection<MagicPenImageItem> _images;
        public static ICollection<MagicPenImageItem> Images
        {
            // Built on first read: that read fills _images, and later reads return the same
            // collection, so a change one caller makes to it is seen by every caller.
            get { return _images ?? (_images = CreateImageItems()); }
        }

        private static ICollection<MagicPenImageItem> CreateImageItems()
        {
            var images = new Collection<MagicPenImageItem>();
            var imageNames = new[]
            {
                "Heart",
                "Thumb",
                "FireWorks",
                "Flower",

                "Trophy",
                "Medal",

                "Smile",
                "Cry"
            };

            for (var i = 0; i < imageNames.Length; ++i)
            {
                // For example "Heart" becomes .../Resources/Image/MagicPen/Heart.png. The file
                // must be compiled as a resource of this assembly, or loading the URI fails when
                // the image is used.
                var uriString = "pack://application:,,,/Cynebex.Resource;component/Resources/Image/MagicPen/" + imageNames[i] + ".png";
                images.Add(new MagicPenImageItem(imageNames[i], new Uri(uriString)));
            }
            return images;
        }

        private static ICollection<MagicPenImageItem> _textures;
        public static ICollection<MagicPenImageItem> Textures
        {
            // Uses the same build-on-first-read caching as Images, but keeps its own field.
            get { return _textures ?? (_textures = CreateTextureItems()); }
        }

        private static ICollection<MagicPenImageItem> CreateTextureItems()
        {
            var images = new Collection<MagicPenImageItem>();
            var imageNames = new[]
            {
                "Texture1",
                "Texture2",
                "Texture3",
                "Texture4",

                "Texture5",
                "Texture6",

                "Texture7",
                "Texture8"
            };

            for (var i = 0; i < imageNames.Length; ++i)
            {
                // Textures differ from images only in folder (TexturePen) and file extension
                // (.jpg).
                var uriString = "pack://application:,,,/Cynebex.Resource;component/Resources/Image/TexturePen/" + imageNames[i] + ".jpg";
                images.Add(new MagicPenImageItem(imageNames[i], new Uri(uriString)));
            }
            return images;
        }

    }
}
