using System;
using System.Runtime.InteropServices;

namespace SyvaRex
{
    internal sealed class NativeMethods
    {

        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32")]
        public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32")]
        public static extern int RegisterWindowMessage(string message);

        public static readonly int WM_SHOWMONGER = RegisterMessage("WM_SHOWMONGER");

        private const int WM_APP = 0x8000;

        /// <summary>
        /// RegisterWindowMessage where user32 exists (Windows); elsewhere (Mono on Linux) a number
        /// of the application's message range stands for the message.
        /// </summary>
        public static int RegisterMessage(string message)
        {
            try
            {
                return RegisterWindowMessage(message);
            }
            catch (DllNotFoundException)
            {
                return WM_APP + (message.GetHashCode() & 0x3FFF);
            }
            catch (EntryPointNotFoundException)
            {
                return WM_APP + (message.GetHashCode() & 0x3FFF);
            }
        }
      
    }

  }
