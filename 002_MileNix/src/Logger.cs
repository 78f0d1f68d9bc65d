/*
 * Keeps a shared in-memory log: log stamps each message with UTC time and a tab, prints it and
 * appends it under a lock on the Logger type; GetMessages drains the list, joining pending lines
 * with CRLF.
 */
using System;
using System.Collections.Generic;

namespace MileNix
{
    public static class Logger
    {
        public static List<string> messages;
        public static void log(string message)
        {
            if (messages == null) messages = new List<string>();
            string txt = DateTime.UtcNow.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + message;
            Console.WriteLine(txt);
            // Rows are loaded on several worker threads while the window drains the log.
            lock (typeof(Logger))
            {
                if (messages == null) messages = new List<string>();
                messages.Add(txt);
            }
        }

        public static string GetMessages()
        {
            lock (typeof(Logger))
            {
            if (messages == null) messages = new List<string>();
            string txt = "";
            for(int i=0;i< messages.Count;i++)
            {
                txt += messages[i] + "\r\n";
            }
            messages.Clear();
            // Drops the final CRLF, so lines a and b return a, CRLF, b; an empty list returns an
            // empty string.
            if (txt.EndsWith("\r\n")) txt = txt.Substring(0, txt.Length - "\r\n".Length);
            return txt;
            }
        }

        
    }
}
