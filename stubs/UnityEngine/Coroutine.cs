// Part of the stand-in for the Unity engine: coroutines and what they wait for (WaitForSeconds, AsyncOperation, WWW).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running routine: a stack of IEnumerators (a yielded IEnumerator runs nested) and what
    /// the top one waits for.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        private object waitFor;
        private int waitFrame;
        private double resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>
        /// Whether the wait is over: never in the frame it began; null and unknown values wait one
        /// frame, WaitForSeconds game time, the others until they are done.
        /// </summary>
        internal bool Ready()
        {
            if (Engine.frameCount <= waitFrame)
                return false;
            if (waitFor is WaitForSeconds)
                return Engine.time + Engine.TimeEpsilon >= resumeAt;
            if (waitFor is Coroutine)
                return ((Coroutine)waitFor).done;
            if (waitFor is AsyncOperation)
                return ((AsyncOperation)waitFor).isDone;
            if (waitFor is WWW)
                return ((WWW)waitFor).isDone;
            return true;
        }

        /// <summary>Runs the routine up to its next yield; an exception ends it.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator)
                {
                    stack.Push((IEnumerator)top.Current);
                    continue;
                }
                waitFor = top.Current;
                waitFrame = Engine.frameCount;
                if (waitFor is WaitForSeconds)
                    resumeAt = Engine.time + ((WaitForSeconds)waitFor).seconds;
                return;
            }
        }
    }

    /// <summary>
    /// A scene load in progress: progress rises over a few frames, then the scene loads at the
    /// end of a frame and isDone turns true.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal readonly string level;
        internal float m_Progress;
        internal bool m_Done;

        internal AsyncOperation(string level)
        {
            this.level = level;
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public bool isDone
        {
            get { return m_Done; }
        }
    }

    /// <summary>
    /// An HTTP GET (proxy from http_proxy or HTTP_PROXY, none when unset). As in Unity it is not
    /// done in the frame that sent it; from the next frame on, the answer is waited for at the first
    /// look (isDone, text, error), as on a network with no delay, so runs repeat.
    /// </summary>
    public class WWW
    {
        private string m_Text = "";
        private string m_Error;
        private readonly Task m_Request;
        private readonly int m_Frame;

        public WWW(string url)
        {
            m_Frame = Engine.frameCount;
            m_Request = Task.Run(() => Get(url));
        }

        public bool isDone
        {
            get
            {
                if (Engine.frameCount == m_Frame)
                    return false;
                m_Request.Wait();
                return true;
            }
        }

        public string text
        {
            get { return isDone ? m_Text : ""; }
        }

        /// <summary>Null on success; the failure or the HTTP status otherwise.</summary>
        public string error
        {
            get { return isDone ? m_Error : null; }
        }

        private async Task Get(string url)
        {
            try
            {
                string proxy = Environment.GetEnvironmentVariable("http_proxy");
                if (string.IsNullOrEmpty(proxy))
                    proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
                HttpClientHandler handler = new HttpClientHandler();
                handler.UseProxy = !string.IsNullOrEmpty(proxy);
                if (handler.UseProxy)
                    handler.Proxy = new WebProxy(proxy);
                using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    m_Text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
        }
    }
}
