/*
 * Runs the service loop: it reads the address and database from the command line, starts an
 * HttpListener on that address, then takes one request at a time. A POST is decoded by
 * WSProxy.Answer, run on the local support object or factory, and the serialized answer is written
 * back. Any other method fetches a file from the plug-ins folder. An exception in one request is
 * printed, and the loop goes on to the next request.
 */
using System;
using System.IO;
using System.Net;
using a2i2m.system;
using a2i2m.ws_wrapper;
using a2im_ctrl;

namespace a2im_server
{
    /// <summary>
    /// The server: a2im_server.exe address database, e.g. http://localhost:8080/ server.db. It serves
    /// the element factory (POST address/HRElemFactoryWS), the support service (POST
    /// address/HRSupportWS) and the files of the plug-ins folder (GET address/name), one request at a
    /// time.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Conf.wsUrl = args[0];
            Conf.WebServer(args[1]);
            // The server must work on its own objects. While connected is false,
            // HRTools.GetHRSupportWS returns the local support object instead of a proxy that
            // would post back over HTTP.
            HRConfig.connected = false;
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(Conf.wsUrl);
            listener.Start();
            Console.WriteLine("a2im server at " + Conf.wsUrl);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                string path = context.Request.Url.AbsolutePath;
                // Only the last path segment is used, so a POST to address/x/HRSupportWS reaches
                // the same service as address/HRSupportWS.
                string name = path.Substring(path.LastIndexOf('/') + 1);
                byte[] answer = null;
                if (context.Request.HttpMethod == "POST")
                {
                    // Every POST name other than HRSupportWS, including an unknown one, goes to
                    // the element factory.
                    object service = name == "HRSupportWS" ? (object)HRTools.GetHRSupportWS() : HRTools.GetHRElementFactory();
                    answer = WSProxy.Answer(service, HRTools.LoadFile(context.Request.InputStream));
                }
                else if (name.Length > 0 && File.Exists(HRConfig.pluginsFolder + name))
                    answer = File.ReadAllBytes(HRConfig.pluginsFolder + name);
                // A null answer happens only for a non-POST request whose name is empty or names
                // no existing file, such as a GET of the bare address.
                if (answer == null)
                    context.Response.StatusCode = 404;
                else
                    HRTools.SaveFile(context.Response.OutputStream, answer);
                context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }
    }
}
