/*
 * Pings a host asynchronously with a 3000 ms timeout and reports the outcome only through the
 * caller's PingCompleted handler, so success and failure arrive in one place.
 */
using System;
using System.Net.NetworkInformation;
using System.Reflection;

namespace EvaluateExe
{
    /// <summary>
    /// 检测网络状态
    /// </summary>
    public class NetHelper
    {
        /// <summary>
        /// 异步 ping 主机，完成后回调；出错时回调的 e.Error 不为空
        /// </summary>
        public void TestNetStatus(string host, PingCompletedEventHandler callback)
        {
            Ping ping = new Ping();
            ping.PingCompleted += callback;
            try
            {
                ping.SendAsync(host, 3000, null);
            }
            catch (Exception ex)
            {
                // 有的运行库在主机名无法解析时立即抛出，而不是在回调里给出错误
                ConstructorInfo ctor = typeof(PingCompletedEventArgs).GetConstructor(
                    BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new Type[] { typeof(Exception), typeof(bool), typeof(object), typeof(PingReply) }, null);
                // The event args are built with their non-public constructor so that an immediate
                // exception reaches the callback as e.Error, just as an asynchronous failure
                // would.
                callback(ping, (PingCompletedEventArgs)ctor.Invoke(new object[] { ex, false, null, null }));
            }
        }
    }
}
