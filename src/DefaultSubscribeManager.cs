/*
 * Keeps an in-memory queue that separates publishing subjects from delivering them to subscribers.
 * The publish methods tag each subject with the full name of its generic type and enqueue it. An
 * optional callback is told of success at once, before any delivery. A timer, first firing 10 ms
 * after construction and then every second, drains the queue and passes each item to
 * SubscribesServiceManager.Subscribers.Accept by tag, discarding subscriber exceptions. Dispose
 * cancels and waits for the startup task, then stops the timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Lanravia
{
    /// <summary>
    /// 事件订阅
    /// </summary>
    public class DefaultSubscribeManager : DisposeBase
    {
        /// <summary>
        /// Created by the static field initializer; every publisher using it shares one queue and
        /// one timer.
        /// </summary>
        public static DefaultSubscribeManager Instanse
        {
            get
            {
                return _Instanse;
            }
        }

        /// <summary>
        /// Waiting for the startup task first means the timer assignment inside it has either
        /// already happened or never will, so timer?.Dispose below sees the final value.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (consumerTask != null)
            {
                //通知线程取消
                consumerCts?.Cancel();
                //主线程等待，等子线程执行完再退出
                consumerTask.Wait();
            }
            consumerCts?.Dispose();
            consumerCts = null;
            // Disposing the timer stops later ProcessQueue ticks, so items still queued at this
            // point are not delivered by this instance.
            timer?.Dispose();
            timer = null;
            consumerTask?.Dispose();
            consumerTask = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pairs a subject with its tag; a subject published as Lanravia.Foo gets the tag
        /// "Lanravia.Foo", which is how Accept finds matching subscribers.
        /// </summary>
        private class SubjectData
        {
            public SubjectData(Type type, object data)
            {
                Tag = TagHelper.GetTagName(type);
                Data = data;
            }

            public string Tag { get; set; }

            public object Data { get; set; }
        }

        /// <summary>
        /// Publishers on any thread enqueue here while timer callbacks dequeue from it.
        /// </summary>
        private readonly ConcurrentQueue<SubjectData> queue = new ConcurrentQueue<SubjectData>();

        private Timer timer;
        private Task consumerTask;
        private CancellationTokenSource consumerCts;
        private static DefaultSubscribeManager _Instanse = new DefaultSubscribeManager();

        public DefaultSubscribeManager()
        {
            //开启一个消费线程持续消费Queue中的数据
            consumerCts = new CancellationTokenSource();
            var token = consumerCts.Token;
            //消费数据

            consumerTask = Task.Factory.StartNew(() =>
             {
                 // The startup task only constructs this timer and then completes; the timer's
                 // thread-pool callbacks do all the consuming.
                 timer = new Timer((o) =>
                 {
                     ProcessQueue();
                 }, null, 10, 1000);
             }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Lets a tick that arrives while an earlier drain is still running return at once, leaving
        /// the remaining items to that drain.
        /// </summary>
        private bool processing;
        private void ProcessQueue()
        {
            if (processing)
            {
                return;
            }
            processing = true;
            // Loops until the queue is empty, so one tick can deliver many items.
            while (true)
            {
                if (!queue.TryDequeue(out SubjectData dataModel) || dataModel == null)
                {
                    break;
                }
                try
                {
                    // Exceptions from dispatch are discarded, so one failing item does not stop
                    // the drain or leave processing stuck at true.
                    SubscribesServiceManager.Subscribers.Accept(dataModel.Tag, dataModel.Data);
                }
                catch
                {
                }
            }
            processing = false;
        }

        /// <summary>
        /// 添加一个项目
        /// </summary>
        /// <typeparam name="TSubject"></typeparam>
        /// <param name="subject"></param>
        public void Publish<TSubject>(TSubject subject, Action<TSubject, bool> callBack = null) where TSubject : class, new()
        {
            try
            {
                // The tag comes from typeof(TSubject), the type at the call site, not from
                // subject.GetType().
                queue.Enqueue(new SubjectData(typeof(TSubject), subject));
                if (null != callBack)
                {
                    // true means only that the item was queued, not that any subscriber has
                    // received it. If this callback throws, the catch calls it again with false.
                    callBack(subject, true);
                }
            }
            catch
            {
                if (null != callBack)
                {
                    callBack(subject, false);
                }
            }
        }

        /// <summary>
        /// 并行添加数组
        /// </summary>
        /// <typeparam name="TSubject"></typeparam>
        /// <param name="subjects"></param>
        public void PublishList<TSubject>(IList<TSubject> subjects, Action<TSubject, bool> callBack = null) where TSubject : class, new()
        {
            // A null list is ignored. Items are enqueued in list order, each with its own
            // callback, so a failure on one item does not stop the rest.
            if (subjects != null)
            {
                foreach (var subject in subjects)
                {
                    try
                    {
                        queue.Enqueue(new SubjectData(typeof(TSubject), subject));
                        if (null != callBack)
                        {
                            callBack(subject, true);
                        }
                    }
                    catch
                    {
                        if (null != callBack)
                        {
                            callBack(subject, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加一个项目
        /// </summary>
        /// <typeparam name="TSubject"></typeparam>
        /// <param name="subject"></param>
        public async Task PublishAsync<TSubject>(TSubject subject, Action<TSubject, bool> callBack = null, CancellationToken cancellationToken = default) where TSubject : class, new()
        {
            // Runs the synchronous Publish on the thread pool; the token can cancel it only before
            // it starts.
            await Task.Run(() =>
            {
                Publish<TSubject>(subject, callBack);
            }, cancellationToken);
        }

        /// <summary>
        /// 添加一个项目
        /// </summary>
        /// <typeparam name="TSubject"></typeparam>
        /// <param name="subject"></param>
        public async Task PublishListAsync<TSubject>(IList<TSubject> subject, Action<TSubject, bool> callBack = null, CancellationToken cancellationToken = default) where TSubject : class, new()
        {
            await Task.Run(() =>
            {
                PublishList<TSubject>(subject, callBack);
            }, cancellationToken);
        }

        /// <summary>
        /// Rebuilds the shared subscriber registry; only later drains see the new set.
        /// </summary>
        public void UpdateSubscriber()
        {
            SubscribesServiceManager.ResetSubscribers();
        }
    }
}
