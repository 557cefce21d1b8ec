/*
 * Declares typed publish and subscribe. Each Subscribe variant returns an object token that
 * Unsubscribe<T> later takes back.
 */
using System;

namespace SelviRo.Core.Services
{
    public interface IEventService
    {
        void Publish<T>(T payload);
        object SubscribeWithKeepAlive<T>(Action<T> handler);
        object Subscribe<T>(Action<T> handler);
        object SubscribeOnUiThread<T>(Action<T> handler);
        object SubscribeOnBackgroundThread<T>(Action<T> handler);
        void Unsubscribe<T>(object subscriptionToken);
    }
}
