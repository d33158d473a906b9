using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization.Formatters.Binary;

namespace a2i2m.ws_wrapper
{
    /// <summary>
    /// Client side of the services: each call of the proxied object is posted to url as the
    /// BinaryFormatter image of {method name, arguments}; the server answers {result, exception} and
    /// an exception thrown there is thrown here.
    /// </summary>
    public class WSProxy : RealProxy
    {
        private string url;

        public WSProxy(Type type, string url) : base(type)
        {
            this.url = url;
        }

        public static byte[] Serialise(object o)
        {
            MemoryStream s = new MemoryStream();
            new BinaryFormatter().Serialize(s, o);
            return s.ToArray();
        }

        public static object Deserialise(byte[] data)
        {
            return new BinaryFormatter().Deserialize(new MemoryStream(data));
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            WebClient client = new WebClient();
            object[] answer = (object[])Deserialise(client.UploadData(url, Serialise(new object[] { call.MethodName, call.Args })));
            if (answer[1] != null)
                return new ReturnMessage((Exception)answer[1], call);
            return new ReturnMessage(answer[0], null, 0, call.LogicalCallContext, call);
        }

        /// <summary>
        /// Server side: runs a posted call on target and gives the answer to send back.
        /// </summary>
        public static byte[] Answer(object target, byte[] request)
        {
            object[] call = (object[])Deserialise(request);
            object[] args = (object[])call[1];
            try
            {
                foreach (MethodInfo m in target.GetType().GetMethods())
                    if (m.Name == (string)call[0] && m.GetParameters().Length == args.Length)
                        return Serialise(new object[] { m.Invoke(target, args), null });
                throw new MissingMethodException(target.GetType().Name, (string)call[0]);
            }
            catch (TargetInvocationException e)
            {
                return Serialise(new object[] { null, e.InnerException });
            }
            catch (Exception e)
            {
                return Serialise(new object[] { null, e });
            }
        }
    }
}
