/*
 * Describes a request to wait on the ambient light sensor. It carries a trigger level and a
 * timeout, and it reports its kind as SubBlockType.ALSWaitRequest. UISupport.PropertyOrder places
 * both values after the type in a property grid.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Nokia.NtaBlockLibrary
{
    [TypeConverter(typeof(UISupport.PropertySorter))]
    [Serializable]
    public sealed class ALSWaitRequest : SubBlock, ISerializable
    {
        /// <summary>
        /// returns a new ALS wait request
        /// </summary>
        public ALSWaitRequest()
        {
        }

        /// <summary>
        /// returns a new ALS wait request
        /// </summary>
        /// <param name="triggerLevel"></param>
        /// <param name="timeout"></param>
        public ALSWaitRequest(UInt32 triggerLevel, UInt16 timeout)
		{
            this.TriggerLevel = triggerLevel;
			this.TimeOut = timeout;
		}
		
		/// <summary>
		/// value of the subblock type
		/// </summary>
        [UISupport.PropertyOrder(0)]
        public override SubBlockType SubBlockType
		{
			get
			{
				return SubBlockType.ALSWaitRequest;
			}
		}

        /// <summary>
        /// The value is unsigned, so zero is the lowest level; in mLux, 1500 stands for 1.5 lux. It
        /// is stored as given, with no range check.
        /// </summary>
        [Description("Triggering light intensity level in mLux")]
		[UISupport.PropertyOrder(1)]
        public UInt32 TriggerLevel
        {
            get { return this.triggerLevel; }
            set { this.triggerLevel = value; }
        }

        /// <summary>
        /// Being a UInt16 in ms, the wait is capped at 65535 ms, about 65.5 s.
        /// </summary>
        [UISupport.PropertyOrder(2)]
        [Description("Maximum amount of time in ms to wait for trigger")]
        public UInt16 TimeOut
        {
            get { return this.timeout; }
            set { this.timeout = value; }
        }

        private UInt32 triggerLevel;
        private UInt16 timeout;
    }
}
