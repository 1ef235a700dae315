/*
 * Serializes an ad's gravity and four edge values into one delimited string, and subclasses append
 * their own fields after it.
 */
using System;
using System.Text;

namespace NendUnityPlugin.Layout
{
    /// <summary>
    /// 一般的な広告のデフォルトレイアウトパラメタクラス.
    /// </summary>
    class NendAdDefaultLayoutParams
    {
        internal int gravity;

        internal float left;

        internal float top;

        internal float right;

        internal float bottom;

        /// <summary>
        /// 文字列によってシリアライズする.
        /// </summary>
        /// <param name="delimiter">デリミタ</param>
        /// <returns>シリアライズされた文字列</returns>
        internal virtual String Join(String delimiter)
        {
            // Fields are written in the fixed order gravity, left, top, right, bottom, so gravity
            // 3 with all edges 0 and the delimiter ":" gives "3:0:0:0:0".
            StringBuilder sb = new StringBuilder();
            sb.Append(this.gravity);
            sb.Append(delimiter);
            sb.Append(this.left);
            sb.Append(delimiter);
            sb.Append(this.top);
            sb.Append(delimiter);
            sb.Append(this.right);
            sb.Append(delimiter);
            sb.Append(this.bottom);
            return sb.ToString();
        }

    }
}
