/*
 * Converts textures to and from Base64 PNG text and defines two flex containers for UI Toolkit.
 * Encoding goes texture, then PNG bytes, then Base64. Decoding reverses this through
 * PNGImageDecode, which builds a new texture. Each layout element names itself and grows to fill
 * its parent. The two layouts differ only in row or column direction.
 */
using System;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

namespace Hierarchy2
{
    public static class Texture2DExtensions
    {
        public static string PNGImageEncodeBase64(this Texture2D texture2D)
        {
            var bytes = texture2D.EncodeToPNG();
            return Convert.ToBase64String(bytes);
        }
        public static Texture2D PNGImageDecodeBase64(this string base64)
        {
            return System.Convert.FromBase64String(base64).PNGImageDecode();
        }
        public static Texture2D PNGImageDecode(this byte[] bytes)
        {
            // The zero size is only a starting point, because LoadImage resizes the texture to the
            // decoded image.
            Texture2D tex = new Texture2D(0, 0, TextureFormat.RGBA32, false);
            // HideAndDontSave keeps the texture out of saved scenes and asset unloading, so the
            // caller owns it and must destroy it.
            tex.hideFlags = HideFlags.HideAndDontSave;
            tex.LoadImage(bytes);
            tex.Apply();
            return tex;
        }
    }

    public class HorizontalLayout : VisualElement
    {
        public HorizontalLayout()
        {
            this.name = "HorizontalLayout";
            this.StyleFlexDirection(FlexDirection.Row);
            this.StyleFlexGrow(1.0f);
        }
    }
    public class VerticalLayout : VisualElement
    {
        public VerticalLayout()
        {
            this.name = "VerticalLayout";
            this.StyleFlexDirection(FlexDirection.Column);
            this.StyleFlexGrow(1.0f);
        }
    }
}
