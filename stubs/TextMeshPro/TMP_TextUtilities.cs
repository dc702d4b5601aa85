// Stand-in for TextMesh Pro's link lookup: <link="id">…</link> tags parsed from the text, laid out as one line across the text's rect.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        internal string id, linkText;
        public int linkTextfirstCharacterIndex, linkTextLength;
        public string GetLinkID() => id;
        public string GetLinkText() => linkText;
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
        public int linkCount;
        public int characterCount;
    }

    public static class TMP_TextUtilities
    {
        static readonly Regex Tag = new Regex("<[^>]*>");
        static readonly Regex Link = new Regex("<link=\"?([^\">]*)\"?>(.*?)</link>");

        /// The visible text without tags, and its links with their character ranges in it.
        internal static TMP_TextInfo Parse(string text)
        {
            var info = new TMP_TextInfo();
            var links = new List<TMP_LinkInfo>();
            foreach (Match m in Link.Matches(text ?? ""))
            {
                int first = Tag.Replace(text.Substring(0, m.Index), "").Length;
                var shown = Tag.Replace(m.Groups[2].Value, "");
                links.Add(new TMP_LinkInfo { id = m.Groups[1].Value, linkText = shown, linkTextfirstCharacterIndex = first, linkTextLength = shown.Length });
            }
            info.linkInfo = links.ToArray();
            info.linkCount = links.Count;
            info.characterCount = Tag.Replace(text ?? "", "").Length;
            return info;
        }

        /// The index of the link under the position, or -1; characters share the rect's width equally.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            var rt = text.rectTransform;
            if (rt == null || !UIRaycast.Contains(rt, position, camera, out var world)) return -1;
            var info = text.textInfo;
            if (info.characterCount == 0) return -1;
            var r = rt.rect;
            int character = Mathf.Clamp((int)((rt.InverseTransformPoint(world).x - r.xMin) / r.width * info.characterCount), 0, info.characterCount - 1);
            for (int i = 0; i < info.linkCount; i++)
            {
                var l = info.linkInfo[i];
                if (character >= l.linkTextfirstCharacterIndex && character < l.linkTextfirstCharacterIndex + l.linkTextLength) return i;
            }
            return -1;
        }
    }
}
