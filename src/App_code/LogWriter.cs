/*
 * Each message becomes one line prefixed with the local time, written under a process-wide lock so
 * concurrent requests don't interleave. Any failure is swallowed, so WriteLog never throws.
 */
using System;
using System.IO;
using System.Web.Hosting;

/// <summary>
/// LogWriter: appends the application's errors to App_Data/maxblox.log
/// </summary>
public class LogWriter
{
    private static object lockObj = new object();

    public static void WriteLog(string message)
    {
        try
        {
            lock (lockObj)
            {
                File.AppendAllText(HostingEnvironment.MapPath("~/App_Data/maxblox.log"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            }
        }
        catch { }
    }
}
