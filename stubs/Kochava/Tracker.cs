// Stand-in for the Kochava install tracker: keeps and prints what it is told; sends nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Kochava
{
    /// <summary>
    /// Each Config setter, Initialize and SendEvent call adds one line to Told, in call order, and
    /// logs it; an Event's receipt fields are left out.
    /// </summary>
    public enum DebugLogLevel { Info }

    public enum EventType { Purchase }

    public class Event
    {
        public EventType type;
        public double price;
        public string currency;
        public string name;
        public string receipt;
        public string receiptSignature;

        public Event(EventType type)
        {
            this.type = type;
        }

        public void setReceiptFromGooglePlayStore(string receipt, string signature)
        {
            this.receipt = receipt;
            receiptSignature = signature;
        }
    }

    public static class Tracker
    {
        // Everything it was told, in order.
        public static List<string> Told = new List<string>();

        public static class Config
        {
            public static void SetPartnerName(string name) { Keep("partner " + name); }

            public static void SetAppGuid(string guid) { Keep("app guid " + guid); }

            public static void SetLogLevel(DebugLogLevel level) { Keep("log level " + level); }
        }

        public static void Initialize() { Keep("initialize"); }

        public static void SendEvent(string name) { Keep("event " + name); }

        public static void SendEvent(Event e) { Keep("event " + e.type + " " + e.name + " " + e.price + " " + e.currency); }

        static void Keep(string what)
        {
            Told.Add(what);
            Debug.Log("Kochava: " + what);
        }
    }
}
