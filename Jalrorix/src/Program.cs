using System;
using System.Windows.Forms;

namespace Jalrorix
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FormParent());
        }
    }
}
