namespace AdapterIqFeed
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Threading.Tasks;
    using DorvoLor.Core;
    using DorvoLor.Core.Interfaces;
    using DorvoLor.Logger.Logging;
    using StructureMap;
    using ZeroMQ;

    /// <summary>
    /// This adapter connects to the IQFeed quote service.
    /// </summary>
    internal sealed class IqFeedPriceFeed : IPriceFeed, IDisposable
    {
        /// <summary>
        /// The message queue handler.
        /// </summary>
        private static readonly MessageQueueHandler messageQueue;

        /// <summary>
        /// The production queue.
        /// </summary>
        private static readonly BlockingCollection<DepthSnapshot> depthQueue = new BlockingCollection<DepthSnapshot>();

        /// <summary>
        /// The log object.
        /// </summary>
        private static ILogger log;

        /// <summary>
        /// The subscriber socket.
        /// </summary>
        private readonly ZSocket subscriberSocket;

        /// <summary>
        /// The subscriptions.
        /// </summary>
        private readonly IList<Subscription> subscriptions = new List<Subscription>();

        /// <summary>
        /// The instrument definitions.
        /// </summary>
        private IEnumerable<IContract> contracts;

        /// <summary>
        /// The IQFeed connection.
        /// </summary>
        private IqFeedConnection connection;

        /// <summary>
        /// The tickers request id number.
        /// </summary>
        private int requestId;

        /// <summary>
        /// The published socket.
        /// </summary>
        private ZSocket publishSocket;

        /// <summary>
        /// Initialises a new instance of the <see cref="IqFeedPriceFeed"/> class.
        /// </summary>
        /// <param name="instruments">The instrument definition.</param>
        public IqFeedPriceFeed(IEnumerable<IContract> instruments)
        {
            this.Initialise(instruments);
        }
        
        /// <summary>
        /// To initialise.
        /// </summary>
        /// <param name="instruments">The instrument definitions.</param>
        private void Initialise(IEnumerable<IContract> instruments)
        {
            try
            {
                log = ObjectFactory.GetInstance<ILogger>();

                this.contracts = instruments;

                this.HandleRequests();
            }
            catch (Exception ex)
            {
                log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Handles client subscription requests.
        /// </summary>
        private void HandleRequests()
        {
            try
            {
                var settings = ObjectFactory.GetInstance<SettingsBag>();

                this.connection = ObjectFactory.GetInstance<IConnection>() as IqFeedConnection;

                var context = ObjectFactory.GetInstance<ZContext>();

                this.publishSocket = new ZSocket(context, ZSocketType.REP);
                
                this.publishSocket.Connect(settings.GetString(SettingsKeys.PushSocket));

                while (true)
                {
                    using (var requestFrame = this.publishSocket.ReceiveFrame())
                    {
                        var request = requestFrame.ReadString().ToMessageDictionary();
                        var subscriptionRequest = new SubscriptionRequest
                                                      {
                                                          Fields = request,
                                                          Symbol = request["Ticker"],
                                                          ExpiryDate = request["ExpiryDate"]
                                                      };

                        var subscription = this.subscriptions.FirstOrDefault(subscriptionRequest.MatchesSubscription);

                        var instruments = ObjectFactory.GetInstance<InstrumentManager>().GetInstruments();

                        if (subscription != null)
                        {
                            // Update the subscription count.
                            subscription.Clients += 1;

                            this.SendSubscriptionDetails(subscription, this.publishSocket);
                        }
                        else
                        {
                            if (instruments != null)
                            {
                                // Find the instrument.
                                var handlerFactory = new ContractHandlerFactory();
                                handlerFactory.Contract = instruments.FirstOrDefault(subscriptionRequest.MatchesContract);

                                if (this.connection != null && handlerFactory.Contract != null)
                                {
                                    // Get the delete orders setting.
                                    if (request.ContainsKey("DeleteOrders"))
                                    {
                                        request["DeleteOrders"].ToBool();
                                    }

                                    Task.Factory.StartNew<InstrumentDataHandler>(handlerFactory.CreateHandler);

                                    var expiryCode = handlerFactory.Contract.ExpiryCode;
                                    if (handlerFactory.Contract.ExpiryCode.Count() == 2)
                                    {
                                        expiryCode = expiryCode[0] + "," + expiryCode[1];
                                    }
                                    
                                    this.connection.SendRequestToIQFeed("w", $"w{handlerFactory.Contract.Symbol + expiryCode}\r\n");

                                    var sub = new Subscription
                                                    {
                                                        Clients = 1,
                                                        RequestId = this.requestId++,
                                                        Contract = handlerFactory.Contract
                                                    };

                                    this.subscriptions.Add(sub);
                                    
                                    this.SendSubscriptionDetails(sub, this.publishSocket);

                                    log.AddLog(LogEntryType.Info, $"{request["Ticker"].ToUpper() + "@" + request["ExpiryDate"]} instrument subscription started");
                                }
                                else
                                {
                                    log.AddLog(LogEntryType.Error, $"{subscriptionRequest.Symbol}@{subscriptionRequest.ExpiryDate} instrument definition not found");
                                    
                                    var sub = new Subscription
                                                    {
                                                        Clients = 1,
                                                        RequestId = this.requestId++,
                                                        Contract = new Future()
                                                    };

                                    this.SendSubscriptionDetails(sub, this.publishSocket);
                                }
                            }
                        }
                    }
                }
            }
            catch (ZeroMQ.ZException ex)
            {
                if (ex.ErrName == "ETERM")
                {
                    this.publishSocket.Linger = new TimeSpan(0, 0, 0, 0, 5);
                    this.publishSocket.Close();
                }
                else
                {
                    log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                    this.publishSocket.Close();
                }
            }
            catch (Exception ex)
            {
                log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Sends a message to the client publish socket with subscription details.
        /// </summary>
        /// <param name="subscription">The subscription.</param>
        /// <param name="publishSocket">The socket to reply on.</param>
        private void SendSubscriptionDetails(Subscription subscription, ZSocket publishSocket)
        {
            try
            {
                var message = string.Empty;
                message = this.AppendValue(message, subscription.Contract.Local, "Ticker");
                message = this.AppendValue(message, subscription.Contract.Local, "Local");
                message = this.AppendValue(message, subscription.Contract.ExpiryCode, "ExpiryCode");
                message = this.AppendValue(message, subscription.Contract.ExpiryDate, "ExpiryDate");
                message = this.AppendValue(message, subscription.Contract.Increment.ToString(), "Increment");
                message = this.AppendValue(message, subscription.Contract.Multiplier.ToString(), "Multiplier");
                message = this.AppendValue(message, subscription.Contract.PriceCorrection.ToString(), "PriceCorrection");
                message = this.AppendValue(message, subscription.Contract.Digits.ToString(), "Digits");
                message = this.AppendValue(message, subscription.Contract.GenericSymbol, "GenericSymbol");

                // Tidy up the string of any superfluous characters.
                message = message.Trim().Replace(' ', '|');

                // Send the instrument definition to the client.
                publishSocket.Send(new ZFrame(string.Format("Control~{0}", message), Encoding.UTF8));
            }
            catch (Exception ex)
            {
                log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Adds the local data to the client request data.
        /// </summary>
        /// <param name="data">The client request data.</param>
        /// <param name="additional">The additional data.</param>
        /// <param name="key">The key to add over.</param>
        /// <returns>A string of serialised data to send back to the client.</returns>
        private string AppendValue(string data, string additional, string key)
        {
            data += string.Format("{0}{1}={2}", "|", additional, key);
            return data;
        }

        /// <summary>
        /// Dispose method.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Publishes queued market depth snapshots.
        /// </summary>
        private sealed class MarketDepthPublisher
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="MarketDepthPublisher"/> class.
            /// </summary>
            public MarketDepthPublisher()
            {
                try
                {
                    while (true)
                    {
                        var snapshot = depthQueue.Take();

                        for (int i = 0; i < 5; i++)
                        {
                            var type = (i == 0) ? "Bid" : "Ask";

                            this.CompareLevel(snapshot.BidPrices.ElementAt(i), snapshot.BidSizes.ElementAtOrDefault(i), snapshot.Exchange, snapshot.Symbol, "Bid", type, snapshot.FeedName);

                            this.CompareLevel(snapshot.AskPrices.ElementAt(i), snapshot.AskSizes.ElementAtOrDefault(i), snapshot.Exchange, snapshot.Symbol, "Ask", type, snapshot.FeedName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
            }

            /// <summary>
            /// Compares the new price data against the existing price.
            /// </summary>
            /// <param name="l1">The new price and depth.</param>
            /// <param name="l2">The current price and depth.</param>
            /// <param name="exchange">The exchange.</param>
            /// <param name="symbol">The ticker.</param>
            /// <param name="side">The side to the book e.g. bid or offer.</param>
            /// <param name="type">The bid or ask update type.</param>
            /// <param name="feedName">The feed name.</param>
            private void CompareLevel(KeyValuePair<double, int> l1, KeyValuePair<double, int> l2, string exchange, string symbol, string side, string type, string feedName)
            {
                try
                {
                    string message = null;

                    // Level price is different.
                    if (Math.Abs(l2.Key - l1.Key) > 0.0000001)
                    {
                        // Send value 0 first to remove the price depth level.
                        message = this.BuildRemovalMessage(symbol, exchange, side, l2.Key.ToString(), feedName);

                        var msg0 = new MessageItem(side[0], symbol, '2', message, l2.Key);
                        messageQueue.Enqueue(msg0);

                        // Send n+1 depth level.
                        message = this.BuildUpdateMessage(symbol, exchange, side, l1.Key.ToString(), type, feedName, l1.Value.ToString(), "0");

                        var msg = new MessageItem(side[0], symbol, '0', message, l1.Key);
                        messageQueue.Enqueue(msg);
                    }
                    else if (l2.Value != l1.Value)
                    {
                        message = this.BuildUpdateMessage(symbol, exchange, side, l1.Key.ToString(), type, feedName, l1.Value.ToString(), "Ask");

                        var msg = new MessageItem(side[0], symbol, '1', message, l1.Key);
                        messageQueue.Enqueue(msg);
                    }
                }
                catch (Exception ex)
                {
                    log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }
            }

            /// <summary>
            /// Sets up the message for removing a price depth level.
            /// </summary>
            /// <param name="symbol">The ticker.</param>
            /// <param name="exchange">The exchange.</param>
            /// <param name="side">The side to the book e.g. bid or offer.</param>
            /// <param name="price">The price.</param>
            /// <param name="orderId">The order identifier.</param>
            /// <returns>A string prepared for sending to the client.</returns>
            private string BuildRemovalMessage(string symbol, string exchange, string side, string price, string orderId)
            {
                string message = null;
                try
                {
                    message = string.Empty;
                    message = this.AppendValue(message, symbol, "Ticker");
                    message = this.AppendValue(message, exchange, "ExpiryDate");
                    message = this.AppendValue(message, side, "Side");
                    message = this.AppendValue(message, price, "Price");
                    message = this.AppendValue(message, "Bid", "UpdateType");
                    message = this.AppendValue(message, orderId, "OrderId");
                    message = this.AppendValue(message, "0", "Volume");
                    message = this.AppendValue(message, string.Empty, "Type");

                    // Tidy up the message of any superfluous characters.
                    message = message.Trim().Replace(' ', '|');
                    
                    return message;
                }
                catch (Exception ex)
                {
                    log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }

                return null;
            }

            /// <summary>
            /// Sets up the message for adding or updating a price depth level.
            /// </summary>
            /// <param name="symbol">The ticker.</param>
            /// <param name="exchange">The exchange.</param>
            /// <param name="side">The side to the book e.g. bid or offer.</param>
            /// <param name="price">The price.</param>
            /// <param name="type">The bid or ask update type.</param>
            /// <param name="orderId">The order identifier.</param>
            /// <param name="vol">The volume.</param>
            /// <param name="updateType">The update type.</param>
            /// <returns>A string prepared for sending to the client.</returns>
            private string BuildUpdateMessage(string symbol, string exchange, string side, string price, string type, string orderId, string vol, string updateType)
            {
                string message = null;
                try
                {
                    message = string.Empty;
                    message = this.AppendValue(message, symbol, "Ticker");
                    message = this.AppendValue(message, exchange, "ExpiryDate");
                    message = this.AppendValue(message, side, "Side");
                    message = this.AppendValue(message, price, "Price");
                    message = this.AppendValue(message, type, "Type");
                    message = this.AppendValue(message, orderId, "OrderId");
                    message = this.AppendValue(message, vol, "Volume");
                    message = this.AppendValue(message, updateType, "UpdateType");

                    // Tidy up the message of any superfluous characters.
                    message = message.Trim().Replace(' ', '|');
                    
                    return message;
                }
                catch (Exception ex)
                {
                    log.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                }

                return null;
            }
            
            /// <summary>
            /// Appends the key by value.
            /// </summary>
            /// <param name="data">The serialised string.</param>
            /// <param name="value">The value to append.</param>
            /// <param name="key">The string to add over.</param>
            /// <returns>The appended string.</returns>
            private string AppendValue(string data, string value, string key)
            {
                data += string.Format("{0}{1}={2}", "|", value, key);
                return data;
            }
        }

        /// <summary>
        /// The subscription request.
        /// </summary>
        private sealed class SubscriptionRequest
        {
            /// <summary>
            /// Gets or sets the ticker.
            /// </summary>
            public string Symbol { get; set; }

            /// <summary>
            /// Gets or sets the expiry date.
            /// </summary>
            public string ExpiryDate { get; set; }

            /// <summary>
            /// Gets or sets the data.
            /// </summary>
            public IDictionary<string, string> Fields { get; set; }

            /// <summary>
            /// Finds a subscription to match against the client request data.
            /// </summary>
            /// <param name="s">The subscription.</param>
            /// <returns>A true or false statement.</returns>
            internal bool MatchesSubscription(Subscription s)
            {
                return s.Contract.GenericSymbol == this.Symbol.ToUpper() && s.Contract.ExpiryDate == this.ExpiryDate;
            }

            /// <summary>
            /// Finds a instrument definition to match against the subscription request.
            /// </summary>
            /// <param name="i">The instrument definition.</param>
            /// <returns>A true or false statement.</returns>
            internal bool MatchesContract(IContract i)
            {
                return i.GenericSymbol == this.Fields["Ticker"].ToUpper() && i.ExpiryDate == this.Fields["ExpiryDate"];
            }
        }

        /// <summary>
        /// Creates the data handler for a contract.
        /// </summary>
        private sealed class ContractHandlerFactory
        {
            /// <summary>
            /// Gets or sets the instrument definition.
            /// </summary>
            public IContract Contract { get; set; }

            /// <summary>
            /// Creates the instrument data handler.
            /// </summary>
            /// <returns>The instrument data handler.</returns>
            internal InstrumentDataHandler CreateHandler()
            {
                return new InstrumentDataHandler(this.Contract);
            }
        }

        /// <summary>
        /// Holds a market depth snapshot.
        /// </summary>
        private sealed class DepthSnapshot
        {
            /// <summary>
            /// Gets or sets the ask prices.
            /// </summary>
            public IDictionary<double, int> AskPrices { get; set; }

            /// <summary>
            /// Gets or sets the bid prices.
            /// </summary>
            public IDictionary<double, int> BidPrices { get; set; }

            /// <summary>
            /// Gets or sets the IQFeed time.
            /// </summary>
            public DateTime Timestamp { get; set; }

            /// <summary>
            /// Gets or sets the snapshot identifier.
            /// </summary>
            public int SnapshotId { get; set; }

            /// <summary>
            /// Gets or sets the instrument generic symbol.
            /// </summary>
            public string Symbol { get; set; }

            /// <summary>
            /// Gets or sets the ask sizes.
            /// </summary>
            public IDictionary<double, int> AskSizes { get; set; }

            /// <summary>
            /// Gets or sets the bid sizes.
            /// </summary>
            public IDictionary<double, int> BidSizes { get; set; }

            /// <summary>
            /// Gets or sets the exchange.
            /// </summary>
            public string Exchange { get; set; }

            /// <summary>
            /// Gets or sets the feed name.
            /// </summary>
            public string FeedName { get; set; }
        }
    }
}
