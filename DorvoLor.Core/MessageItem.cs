/*
 * Holds one message entry whose type, key and price are fixed at construction, while message text,
 * update action and volume stay writable.
 */
using System;

namespace DorvoLor.Core
{
    public class MessageItem
    {
        public readonly char EntryType;
        public readonly String MessageKey;
        public readonly Double Price;
        public String Message;
        public Char UpdateAction;

        public MessageItem(Char entryType, String messageKey, Char updateAction, String message, Double price)
        {
            EntryType = entryType;
            MessageKey = messageKey;
            UpdateAction = updateAction;
            Message = message;
            Price = price;
        }

        /// <summary>
        /// The constructor does not set this, so it reads 0 until assigned.
        /// </summary>
        public Double Volume { get; set; }
    }
}
