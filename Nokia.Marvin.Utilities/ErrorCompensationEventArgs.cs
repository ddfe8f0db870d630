using System;
namespace Nokia.Marvin.Utilities
{
	// ### Basic EventArgs class to capture the event data indicating the limit exceed occurence (sending side Device under test )###
	public class ErrorCompensationEventArgs : EventArgs
	{
		//Variable for Out of limit event
		bool FOutOfLimits;
		//Variable for executioneventargs Execution id
		int FExecutionId;
		//Variable for Adapter ID event
		string FAdapterId;
		//variable for error compensation adjust scale factor event
		ErrorCompensationTable FErrorCompensationTable;

		//property for indicating out of limits
		public bool OutOfLimits {
			get { return FOutOfLimits; }
			set { FOutOfLimits = value; }
		}

		//Property for executioneventargs Execution id
		public int ExecutionId {
			get { return FExecutionId; }
			set { FExecutionId = value; }
		}

		//property for setting the Adapter ID
		public string AdapterId {
			get { return FAdapterId; }
			set { FAdapterId = value; }
		}

        /// <summary>
        /// Table carried with the event. Like AdapterId it stays null until the sender sets it.
        /// OutOfLimits defaults to false and ExecutionId to 0, so a handler cannot tell an unset
        /// value from a real one.
        /// </summary>
        public ErrorCompensationTable ErrorCompensationTable {
            get { return FErrorCompensationTable; }
            set { FErrorCompensationTable = value; }
        }
	}
}
