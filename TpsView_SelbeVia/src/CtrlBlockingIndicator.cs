/*
 * Draws up to four 24-pixel status icons in a fixed white strip 105 pixels wide and 24 high. Each
 * public flag property stores its value and calls Invalidate, so the next OnPaint redraws the
 * whole row from the current flags. The constructor loads the images and sets the size first, then
 * computes each slot's top-left corner once from the icon size and gap fields.
 */
using System.Drawing;
using ABB.Robotics.Controllers.RapidDomain;
using ABB.Robotics.Tps.Windows.Forms;
using GRM = TpsView_Calibration.GRM;

namespace TpsView_SelbeVia
{
    /// <summary>
    /// Row of four 24-pixel icons; an icon is drawn only when its function is not blocked, or for
    /// ILC when active or continuous.
    /// </summary>
    public class CtrlBlockingIndicator : TpsControl
    {
        /// <summary>
        /// Top-left corner of the ILC slot, the fourth and rightmost one (x = 81); the active and
        /// continuous ILC images share this slot.
        /// </summary>
        Point _cutILC;
        Image _bitmapActiveILC;
        Image _bitmapContILC;
        Image _bitmapFric;
        Image _bitmapProcess;
        Image _bitmapLaser;

        /// <summary>
        /// Both start false, so no ILC icon shows until ActiveILC or ContILC is set.
        /// </summary>
        bool _ILC_Act = false;
        bool _ILC_Cont = false;

        /// <summary>
        /// Left at zero, so all icons sit on the top edge.
        /// </summary>
        int _iconSpacingVertical;

        Point _cutFric;
        Point _cutProcess;
        Point _cutLaser;
        int _iconSpacingHorizontal = 3;
        int _iconSize = 24;

        /// <summary>
        /// All three start blocked, so the laser, process and friction slots stay blank until a
        /// Block property is set to false.
        /// </summary>
        bool _blockFric = true;
        bool _blockProcess = true;
        bool _blockLaser = true;

        public CtrlBlockingIndicator()
        {
            // Field initializers for _iconSize and _iconSpacingHorizontal have already run here,
            // so both calls see 24 and 3.
            InitializeComponent();
            CalcPositions();
        }

        private void CalcPositions()
        {
            _cutLaser = new Point(0, _iconSpacingVertical);
            // Icons are placed left to right as laser, process, friction, ILC, each 24 pixels plus
            // a 3-pixel gap: x = 0, 27, 54, 81.
            _cutProcess = new Point(_cutLaser.X + _iconSize + _iconSpacingHorizontal, _iconSpacingVertical);            
            _cutFric = new Point(_cutProcess.X + _iconSize + _iconSpacingHorizontal, _iconSpacingVertical);            
            _cutILC = new Point(_cutFric.X + _iconSize + _iconSpacingHorizontal, _iconSpacingVertical);            
        }

        /// <summary>
        /// Width is 24*4 + 3*3 = 105, which ends exactly at the right edge of the ILC slot (81 +
        /// 24); the height is the literal 24 rather than _iconSize.
        /// </summary>
        private void InitializeComponent()
        {
            _bitmapLaser = GRM.GetEmbeddedImage(@"W_24_laser_gas_A.png");            
            _bitmapProcess = GRM.GetEmbeddedImage(@"W_24_Process_A.png");
            _bitmapFric = GRM.GetEmbeddedImage(@"W_24_Fric_A.png");
            _bitmapActiveILC = GRM.GetEmbeddedImage(@"W_24_ILC_A.png");
            _bitmapContILC = GRM.GetEmbeddedImage(@"W_24_ILC_Cont.png");
            Size = new System.Drawing.Size(_iconSize * 4 + _iconSpacingHorizontal * 3 , 24);
            BackColor = System.Drawing.Color.White;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (!_blockLaser)
            {
                // The source rectangle takes only the top-left 24x24 pixels of the image, and the
                // destination is the slot at the same size.
                e.Graphics.DrawImage(_bitmapLaser, new Rectangle(_cutLaser.X, _cutLaser.Y, _iconSize, _iconSize), new Rectangle(0, 0, _iconSize, _iconSize), GraphicsUnit.Pixel);
            }
            
            if (!_blockProcess)
            {
                
                e.Graphics.DrawImage(_bitmapProcess, new Rectangle(_cutProcess.X, _cutProcess.Y, _iconSize, _iconSize), new Rectangle(0, 0, _iconSize, _iconSize), GraphicsUnit.Pixel);
            }

            if (!_blockFric)
            {
                e.Graphics.DrawImage(_bitmapFric, new Rectangle(_cutFric.X, _cutFric.Y, _iconSize, _iconSize), new Rectangle(0, 0, _iconSize, _iconSize), GraphicsUnit.Pixel);
            }

            // Active ILC takes precedence; the continuous icon appears only when ILC is not
            // active.
            if (_ILC_Act)
            {
                e.Graphics.DrawImage(_bitmapActiveILC, new Rectangle(_cutILC.X, _cutILC.Y, _iconSize, _iconSize), new Rectangle(0, 0, _iconSize, _iconSize), GraphicsUnit.Pixel);
            }
            else if (_ILC_Cont)
            {
                e.Graphics.DrawImage(_bitmapContILC, new Rectangle(_cutILC.X, _cutILC.Y, _iconSize, _iconSize), new Rectangle(0, 0, _iconSize, _iconSize), GraphicsUnit.Pixel);
            }


            base.OnPaint(e);
        }

        /// <summary>
        /// Each setter invalidates even when the value is unchanged, which still queues a repaint.
        /// </summary>
        public bool ActiveILC {
            get { return _ILC_Act; }
            set { _ILC_Act = value; Invalidate(); } }

        public bool ContILC {
            get { return _ILC_Cont; }            
            set { _ILC_Cont = value; Invalidate(); }
        }

        public bool BlockFric {
            get { return _blockFric; }
            set { _blockFric = value; Invalidate(); } }

        public bool BlockProcess {
            get { return _blockProcess; }
            set { _blockProcess = value; Invalidate(); } }

        public bool BlockLaser {
            get { return _blockLaser; }
            set { _blockLaser = value; Invalidate(); } }

    }
}
