/*
 * Extends the default layout serialization with icon size, spacing, title visibility and title
 * color, which are appended after the five base fields.
 */
using System;
using System.Text;

namespace NendUnityPlugin.Layout
{
    /// <summary>
    /// 広告アイコンのレイアウトパラメタクラス.
    /// </summary>
    class NendAdIconLayoutParams : NendAdDefaultLayoutParams
    {
        /// <summary>余白をとるかどうか.</summary>
        internal bool isSpaceEnabled = true;

        /// <summary>アイコンのサイズ.</summary>
        internal int size;

        /// <summary>アイコンのタイトルの色.</summary>
        internal String titleColor = "#000000";

        /// <summary>アイコンのタイトルを表示するかどうか.</summary>
        internal bool isTitleVisible = true;


        /// <summary>
        /// 文字列によってシリアライズする.
        /// </summary>
        /// <param name="delimiter">デリミタ</param>
        /// <returns>シリアライズされた文字列</returns>
        internal override String Join(String delimiter)
        {
            // Continuing the base example, size 64 with the default settings yields
            // "3:0:0:0:0:64:true:true:#000000".
            StringBuilder sb = new StringBuilder(base.Join(delimiter));
            sb.Append(delimiter);
            sb.Append(this.size);
            sb.Append(delimiter);
            // Booleans are written as lowercase literals rather than through bool.ToString, which
            // would give "True" or "False".
            sb.Append(this.isSpaceEnabled ? "true" : "false");
            sb.Append(delimiter);
            sb.Append(this.isTitleVisible ? "true" : "false");
            sb.Append(delimiter);
            sb.Append(this.titleColor);
            return sb.ToString();
        }
    }
}
