using System;
using System.Collections.Generic;

namespace MITEZA.PubSub
{
    /// <summary>
    /// Defines a very basic publisher/subscriber model with the following properties:
    /// 1.It's Object based so performance is OK but we could improve on it with implementation of IMessage
    /// 2.It's all instance based. You could easilly add singleton support for events, like many desire.
    /// </summary>
    public class PubSubManager
    {
        /// <summary>
        /// Static maps live for the whole process and are shared by every PubSubManager, and
        /// nothing here locks them. A handler added here stays strongly referenced until it is
        /// unsubscribed.
        /// </summary>
        private static Dictionary<string, Dictionary<string, Publisher>> _scopedBroadcastTopics =
          new Dictionary<string, Dictionary<string, Publisher>>();

        private static Dictionary<string, Publisher> _broadcastTopics = new Dictionary<string, Publisher>();

        /// <summary>
        /// Per-instance topics, visible only through this manager.
        /// </summary>
        private Dictionary<string, Publisher> _topics;

        /// <summary>
        /// Initializes a new instance of the PubSubManager class.
        /// </summary>
        public PubSubManager()
        {
            this._topics = new Dictionary<string, Publisher>();
        }

        /// <summary>
        /// Add a message broadcast subscription. All objects subscribe with this global/broadcast service with the topic
        /// to receive any message that arrives for this topic.
        /// </summary>
        public static void SubscribeToBroadcast(string topic, EventHandler<Message> eventHandler)
        {
            Publisher pub = PubSubManager.CreateOrGetBroadcastPublisher(topic);
            pub.Event += eventHandler;
        }

        private static Publisher CreateOrGetBroadcastPublisher(string topic)
        {
            Publisher publisher = null;

            // Topic keys use the default ordinal, case-sensitive string comparison; a null topic
            // makes the dictionary throw ArgumentNullException.
            if (!PubSubManager._broadcastTopics.ContainsKey(topic))
            {
                publisher = new Publisher();
                PubSubManager._broadcastTopics.Add(topic, publisher);
            }
            else
            {
                publisher = PubSubManager._broadcastTopics[topic];
            }

            return publisher;
        }

        /// <summary>
        /// Unsubscribe from a message broadcast topic.
        /// </summary>
        public static void UnsubscribeFromBroadcast(string topic, EventHandler<Message> eventHandler)
        {
            Publisher publisher = null;

            if (PubSubManager._broadcastTopics.TryGetValue(topic, out publisher))
            {
                publisher.Event -= eventHandler;
            }
        }

        /// <summary>
        /// Call to publish a broadcast event to object subscribing to this broadcast topic. 
        /// Scoped Broadcasts notify only those objects that register using this specific 
        /// scope and topic.
        /// </summary>
        public static void NotifyScopedBroadcast(string scope, string topic, object sender, Message msg)
        {
            Publisher publisher = null;
            // Unlike NotifyBroadcast, this never creates a scope or topic; with no scoped
            // subscriber it does nothing.
            if (TryGetScopedPublisher(scope, topic, out publisher))
            {
                publisher.Notify(sender, msg);
            }
        }

        /// <summary>
        /// Add a Scoped message broadcast subscription. All objects subscribe with this as a more "siloed" version of a 
        /// global service with the topic to receive any message that arrives for this topic.
        /// </summary>
        public static void SubscribeToScopedBroadcast(string scope, string topic, EventHandler<Message> eventHandler)
        {
            Publisher pub = PubSubManager.CreateOrGetScopedBroadcastPublisher(scope, topic);
            pub.Event += eventHandler;
        }

        private static Publisher CreateOrGetScopedBroadcastPublisher(string scope, string topic)
        {
            Publisher publisher;
            // The scope and topic are created on first subscription, so the same topic name in two
            // scopes maps to two separate publishers.
            if (!_scopedBroadcastTopics.ContainsKey(scope))
            {
                Dictionary<string, Publisher> newTopic = new Dictionary<string, Publisher>();
                publisher = new Publisher();
                newTopic.Add(topic, publisher);
                _scopedBroadcastTopics.Add(scope, newTopic);
            }
            else
            {
                Dictionary<string, Publisher> existingTopic = PubSubManager._scopedBroadcastTopics[scope];
                if (!existingTopic.ContainsKey(topic))
                {
                    publisher = new Publisher();
                    existingTopic.Add(topic, publisher);
                }
                else
                {
                    publisher = existingTopic[topic];
                }
            }

            return publisher;
        }

        /// <summary>
        /// Reports false and sets publisher to null when either the scope or the topic is missing.
        /// </summary>
        public static bool TryGetScopedPublisher(string scope, string topic, out Publisher publisher)
        {
            Dictionary<string, Publisher> namedScope;
            if (PubSubManager._scopedBroadcastTopics.TryGetValue(scope, out namedScope))
            {
                if (namedScope.TryGetValue(topic, out publisher))
                {
                    return true;
                }
            }

            publisher = null;
            return false;
        }

        
        /// <summary>
        /// Unsubscribe from a scoped message broadcast topic.
        /// </summary>
        public static void UnsubscribeFromScopedBroadcast(string scope, string topic, EventHandler<Message> eventHandler)
        {
            Publisher publisher = null;
            if (TryGetScopedPublisher(scope, topic, out publisher))
            {
                // Removing a handler that was never added does nothing, and the emptied publisher
                // stays in the map.
                publisher.Event -= eventHandler;
            }
        }
        /// <summary>
        /// Call to publish a broadcast event to object subscribing to this broadcast topic.
        /// </summary>
        public static void NotifyBroadcast(string topic, object sender, Message msg = null)
        {
            // Publishing to a topic that has no subscribers creates and keeps an empty publisher,
            // so each new topic name adds an entry.
            Publisher publisher = PubSubManager.CreateOrGetBroadcastPublisher(topic);
            publisher.Notify(sender, msg);
        }

        /// <summary>
        /// Describes subscription to pub/sub instance based argument
        /// </summary>
        public void Subscribe(string topic, EventHandler<Message> eventHandler)
        {
            // A handler subscribed twice is invoked twice per notification and must be removed
            // twice.
            Publisher pub = this.CreateOrGetPublisher(topic);
            pub.Event += eventHandler;
        }

        private Publisher CreateOrGetPublisher(string topic)
        {
            Publisher publisher = null;

            if (!this._topics.ContainsKey(topic))
            {
                publisher = new Publisher();
                this._topics.Add(topic, publisher);
            }
            else
            {
                publisher = this._topics[topic];
            }

            return publisher;
        }

        /// <summary>
        /// Unsubscribes a user from an instance topic.
        /// </summary>
        public void Unsubscribe(string topic, EventHandler<Message> eventHandler)
        {
            Publisher publisher = null;
            if(this._topics.TryGetValue(topic, out publisher))
            {
                publisher.Event -= eventHandler;
            }
        }

        /// <summary>
        /// Notifies all related subscribers of a specific instance and a data payload wrapped in the msg variable.
        /// </summary>
        public void Notify(string topic, object sender, Message msg = null)
        {
            // Like NotifyBroadcast, notifying an unknown topic adds an empty publisher to this
            // instance.
            Publisher publisher = this.CreateOrGetPublisher(topic);
            publisher.Notify(sender, msg);
        }
    }
}
