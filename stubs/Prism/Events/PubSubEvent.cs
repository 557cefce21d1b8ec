// Stand-in for Prism's Prism.Events: the event aggregator that the app's EventService publishes and subscribes through.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Events
{
    public enum ThreadOption
    {
        /// <summary>The handler runs on the thread that publishes.</summary>
        PublisherThread,
        /// <summary>The handler is posted to the UI thread.</summary>
        UIThread,
        /// <summary>The handler runs on a thread-pool thread.</summary>
        BackgroundThread
    }

    /// <summary>Identifies one subscription, to unsubscribe it.</summary>
    public sealed class SubscriptionToken
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : class, new();
    }

    /// <summary>Holds one instance of each event type; the app registers it as a singleton.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, object> _events = new Dictionary<Type, object>();

        public TEventType GetEvent<TEventType>() where TEventType : class, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out var existing))
                {
                    existing = new TEventType();
                    _events[typeof(TEventType)] = existing;
                }

                return (TEventType)existing;
            }
        }
    }

    public class PubSubEvent<TPayload>
    {
        private sealed class Subscription
        {
            public SubscriptionToken Token;
            public ThreadOption ThreadOption;
            public Action<TPayload> StrongAction;
            public WeakReference WeakTarget;
            public MethodInfo Method;

            /// <summary>The handler, or null once a weakly held subscriber has been collected.</summary>
            public Action<TPayload> GetAction()
            {
                if (StrongAction != null)
                {
                    return StrongAction;
                }

                var target = WeakTarget.Target;
                return target == null ? null : (Action<TPayload>)Method.CreateDelegate(typeof(Action<TPayload>), target);
            }
        }

        private readonly List<Subscription> _subscriptions = new List<Subscription>();

        /// <summary>
        /// Subscribes the action. Unless keepSubscriberReferenceAlive is true, the action's target is held weakly, so the
        /// subscription ends when the subscriber is collected.
        /// </summary>
        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption = ThreadOption.PublisherThread, bool keepSubscriberReferenceAlive = false)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }

            var subscription = new Subscription { Token = new SubscriptionToken(), ThreadOption = threadOption };
            if (keepSubscriberReferenceAlive || action.Target == null)
            {
                subscription.StrongAction = action;
            }
            else
            {
                subscription.WeakTarget = new WeakReference(action.Target);
                subscription.Method = action.GetMethodInfo();
            }

            lock (_subscriptions)
            {
                _subscriptions.Add(subscription);
            }

            return subscription.Token;
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        public void Publish(TPayload payload)
        {
            var live = new List<(Action<TPayload>, ThreadOption)>();
            lock (_subscriptions)
            {
                for (int i = _subscriptions.Count - 1; i >= 0; i--)
                {
                    var action = _subscriptions[i].GetAction();
                    if (action == null)
                    {
                        _subscriptions.RemoveAt(i);
                    }
                    else
                    {
                        live.Insert(0, (action, _subscriptions[i].ThreadOption));
                    }
                }
            }

            foreach (var (action, threadOption) in live)
            {
                switch (threadOption)
                {
                    case ThreadOption.UIThread:
                        Device.BeginInvokeOnMainThread(() => action(payload));
                        break;
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }
    }
}
