/*
 * Helpers for the administrator shield on Windows buttons. SetShieldIcon and SetNote send
 * button-control messages to a control's native window. GetUacShieldImage renders a throwaway
 * system button with the shield on it, clears its background and crops the result into a cached
 * bitmap. GetUacShieldImage2 builds the image from an icon resource instead, and DrawImage copies
 * one bitmap into the bottom-right corner of another.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Div = Divelements.SandRibbon;
using SyvaRex.Components;
using SyvaRex.Resources;
using Rensalio.Common;
using Rensalio.PopMonger;
using SyvaRex.PopMongerUI;
using System.Drawing;

namespace DemoApplication
{
    public static class UacHelper
    {
        /// <summary>
        /// Button-control message IDs passed to SendMessage; BCM_SETSHIELD takes a nonzero lParam
        /// to show the shield and zero to hide it.
        /// </summary>
        private const uint BCM_SETSHIELD = 0x0000160C;
        private const uint BCM_SETNOTE = 0x00001609;		// To show text

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(HandleRef hWnd, uint Msg, IntPtr wParam, string lParam);

        /// <summary>
        /// Cache filled on the first GetUacShieldImage call and returned on every later call, so
        /// the button is rendered only once.
        /// </summary>
        private static Bitmap shield_bm = null;
        /// <summary>
        /// Size of the temporary button rendered by GetUacShieldImage; MARGIN pixels on each edge
        /// are skipped so the button border is not scanned.
        /// </summary>
        private const int WID = 50;
        private const int HGT = 50;
        private const int MARGIN = 4;

        /// <summary>
        /// Adds a UAC shield icon to an elevated button.
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="showShield"></param>
        public static void SetShieldIcon(Control ctrl, bool showShield)
        {
            // Reading ctrl.Handle creates the native window if it does not exist yet, and
            // HandleRef keeps ctrl alive until the call returns.
            SendMessage(new HandleRef(ctrl,ctrl.Handle),BCM_SETSHIELD,new IntPtr(0),showShield? new IntPtr(1) : new IntPtr(0));
        }

        /// <summary>
        /// Add text to the option buttons on a task dialog
        /// </summary>
        /// <param name="ctrl"></param>
        /// <param name="noteText"></param>
        public static void SetNote(Control ctrl, string noteText)
        {
            // The note text is displayed only by buttons that have the command-link style.
            SendMessage(new HandleRef(ctrl, ctrl.Handle), BCM_SETNOTE, new IntPtr(0), noteText);
        }

        /// <summary>
        /// Builds an Icon from the Images.Shield resource at the requested size and converts its
        /// native handle into a Bitmap.
        /// </summary>
        public static Bitmap GetUacShieldImage2(int wight, int height)
        {
            using (Icon ShieldIcon = new Icon(Images.Shield, wight, height))
            {
                return Bitmap.FromHicon(ShieldIcon.Handle);
            }
        }


        /// <summary>
        /// Pixel (i, j) of inB lands at (outB.Width - inB.Width + i, outB.Height - inB.Height + j),
        /// so inB is aligned to outB's bottom-right corner; for a 16x16 inB and a 20x20 outB, (0,
        /// 0) goes to (4, 4). outB must be at least as large as inB in both directions. Pixels
        /// whose ARGB equals Color.Empty's are skipped and leave outB unchanged.
        /// </summary>
        public static void DrawImage(Bitmap inB, Bitmap outB)
        {
            int rowFromBottom = 0;
            int columnFromRight = 0;
            for (int j = inB.Height - 1; j >= 0; j--)
            {
                rowFromBottom = inB.Height - j;
                for (int i = inB.Width - 1; i >= 0; i--)
                {
                    columnFromRight = inB.Width - i;
                    Color color = inB.GetPixel(i, j);
                    if (color.ToArgb() != Color.Empty.ToArgb())
                    {
                        outB.SetPixel(outB.Width - columnFromRight, outB.Height - rowFromBottom, color);
                    }
                }
            }
        }

        public static Bitmap GetUacShieldImage()
        {
            if (shield_bm == null)
            {
                Button tempButton = new Button();
                tempButton.Text = " ";
                tempButton.Size = new Size(WID, HGT);
                // The style is set before SetShieldIcon so the native button draws the shield.
                tempButton.FlatStyle = FlatStyle.System;    // because so that button looks proper in XP.
                SetShieldIcon(tempButton, true);
                Bitmap bitmap = new Bitmap(WID, HGT);
                tempButton.Refresh();
                tempButton.DrawToBitmap(bitmap, new Rectangle(0, 0, WID, HGT));
                tempButton.Dispose();
                // time to find the bounding rect, to clip the button background to get the shield.
                int minX = WID;
                int minY = HGT;
                int maxX = 0;
                int maxY = 0;
                Color buttonBackColor;
                for (int y = MARGIN; y < HGT - MARGIN; y++)
                {
                    // The background colour is sampled again on every row at the left edge of the
                    // scanned area, so a background that changes from row to row is still matched.
                    buttonBackColor = bitmap.GetPixel(MARGIN, y);
                    for (int x = MARGIN; x < WID - MARGIN; x++)
                    {
                        if (bitmap.GetPixel(x, y).Equals(buttonBackColor))
                        {
                            bitmap.SetPixel(x, y, Color.Transparent);
                        }
                        else
                        {
                            if (minY > y)
                                minY = y;
                            if (minX > x)
                                minX = x;
                            if (maxY < y)
                                maxY = y;
                            if (maxX < x)
                                maxX = x;
                        }
                    }
                }
                // Bounds are inclusive, so shield pixels found at x 17 through 32 give widthX = 32
                // - 17 + 1 = 16.
                int widthX = maxX - minX + 1;
                int heightY = maxY - minY + 1;
                if (widthX > 0 && heightY > 0)
                {
                    shield_bm = new Bitmap(widthX, heightY);
                    using (Graphics graphics = Graphics.FromImage(shield_bm))
                    {
                        graphics.DrawImage(bitmap, 0, 0, new Rectangle(minX, minY, widthX, heightY), GraphicsUnit.Pixel);
                    }
                }
                bitmap.Dispose();

            }
            return shield_bm;
        }

    }
}
