/*
 * Wraps Prism's event aggregator so each payload type T has its own PubSubEvent<T> channel, and
 * Publish<T> reaches only handlers subscribed with the same T. The subscribe methods differ in the
 * thread a handler runs on and in whether the handler is held strongly. Each returns the Prism
 * token as object, which must be passed back to Unsubscribe<T> with the same T.
 */
using Prism.Events;
using System;
using System.Diagnostics;

namespace SelviRo.Core.Services
{
    public class EventService : IEventService
    {
        private readonly IEventAggregator aggregator;

        public EventService(IEventAggregator agg)
        {
            this.aggregator = agg;
        }

        public void Publish<T>(T payload)
        {
            var event1 = aggregator.GetEvent<PubSubEvent<T>>();
            event1.Publish(payload);
        }

        public object SubscribeWithKeepAlive<T>(Action<T> handler)
        {
            // Holds the handler strongly, so it stays alive until it is unsubscribed. The other
            // subscribe methods use Prism's default weak reference, which lets the subscriber be
            // collected.
            return aggregator.GetEvent<PubSubEvent<T>>().Subscribe(handler, ThreadOption.PublisherThread, keepSubscriberReferenceAlive: true);
        }

        public object Subscribe<T>(Action<T> handler)
        {
            // The handler runs synchronously on whichever thread calls Publish.
            return aggregator.GetEvent<PubSubEvent<T>>().Subscribe(handler, ThreadOption.PublisherThread);
        }

        public object SubscribeOnUiThread<T>(Action<T> handler)
        {
            return aggregator.GetEvent<PubSubEvent<T>>().Subscribe(handler, ThreadOption.UIThread);
        }

        public object SubscribeOnBackgroundThread<T>(Action<T> handler)
        {
            return aggregator.GetEvent<PubSubEvent<T>>().Subscribe(handler, ThreadOption.BackgroundThread);
        }

        public void Unsubscribe<T>(object subscriptionToken)
        {
            // Anything other than a Prism SubscriptionToken, including null, is ignored.
            var subscriptionTokenInstance = subscriptionToken as SubscriptionToken;
            if (subscriptionTokenInstance == null)
            {
                // We shouldn't continue, because it will result in memory leaks
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }

                return;
            }

            aggregator.GetEvent<PubSubEvent<T>>().Unsubscribe(subscriptionTokenInstance);
        }
    }
}
