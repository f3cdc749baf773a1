/*
 * Holds the layout and drawing settings for a timeline header: its fonts, gradient, line and
 * border colours, and the vertical positions of its grid lines and text. Setting Bounds to a
 * different rectangle recomputes every position.
 */
using System.Drawing;
using Scheduling;

namespace Scheduling.Controls
{
    public class HeaderTimeLine
    {
        internal Rectangle _Bounds;
        internal Rectangle Bounds
        {
            get { return _Bounds; }
            set
            {
                if (value != _Bounds)
                {
                    _Bounds = value;
                    CalculatePositions();
                }
            }
        }

        internal void CalculatePositions()
        {
            // Height is split into seven bands, and lines stack upward from Bottom; with Height 70
            // and Bottom 100, h is 10, BottomLines 90, TopLine1 80 and TopLine5 40. Integer
            // division drops the remainder, so Height 75 also gives 10.
            int h = Bounds.Height / 7;
            this._BottomLines = Bounds.Bottom - h;
            this._TopLine1 = _BottomLines - h;
            this._TopLine2 = _TopLine1 - h;
            this._TopLine3 = _TopLine2 - h;
            this._TopLine4 = _TopLine3 - h;
            this._TopLine5 = _TopLine4 - h;
            this._TopTextPosY = _TopLine5 - 2;
            // These depend on the font heights, so changing _Font or _SmallFont needs another
            // CalculatePositions call.
            this._BottomTextPosY = _BottomLines - _Font.Height + 2;
            this._BottomSmallFontTextPosY = _BottomLines - _SmallFont.Height + 1;
        }

        internal ScheduleBox _Parent = null;
        internal Font _Font = new System.Drawing.Font("verdana", 9F);
        internal Font _SmallFont = new System.Drawing.Font("verdana", 7F);
       
        internal Color _TopColor = Color.FromArgb(221, 236, 254);
        internal Color _BottomColor = Color.FromArgb(129, 169, 226);

        internal Color _LineLeftColor = Color.FromArgb(106, 140, 203);  //  106, 140, 203
        internal Color _LineRightColor = Color.FromArgb(241, 249, 255);
        internal Color _BorderColor = Color.FromArgb(59, 97, 156);

        internal Color _TextColor = Color.Black;

        /// <summary>
        /// These stay 0 until Bounds first differs from Rectangle.Empty.
        /// </summary>
        internal int _TopTextPosY = 0;
        internal int _BottomTextPosY = 0;
        internal int _BottomSmallFontTextPosY = 0;

        internal int _BottomLines = 0;
        internal int _TopLine1 =0;
        internal int _TopLine2 = 0;
        internal int _TopLine3 = 0;
        internal int _TopLine4 = 0;
        internal int _TopLine5 = 0;

        internal HeaderTimeLine(ScheduleBox parent)
        {
            _Parent = parent;
        }
    }
}
