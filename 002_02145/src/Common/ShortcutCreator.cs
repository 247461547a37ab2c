using System;
using System.IO;
using System.Reflection;

namespace Common
{
    /// <summary>
    /// 桌面快捷方式（Windows用WScript.Shell建.lnk；没有Windows Script Host时不建）
    /// </summary>
    public class ShortcutCreator
    {
        public void CreateShortcutOnDesktop(string shortcutName, string targetPath)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            Type shellType = Type.GetTypeFromProgID("WScript.Shell");
            if (shellType == null)
            {
                return;
            }
            object shell = Activator.CreateInstance(shellType);
            string lnkFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), shortcutName + ".lnk");
            object shortcut = shellType.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell, new object[] { lnkFile });
            Type lnkType = shortcut.GetType();
            lnkType.InvokeMember("TargetPath", BindingFlags.SetProperty, null, shortcut, new object[] { targetPath });
            lnkType.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, shortcut, new object[] { Path.GetDirectoryName(targetPath) });
            lnkType.InvokeMember("Save", BindingFlags.InvokeMethod, null, shortcut, null);
        }
    }
}
