/*
 * Writes log records for external meetings through
 * ProviderFactory.Singleton.ExternalMeetingProvider.LogOperation. A caller either builds an
 * ExternalMeetingLogEntry with one of its factories and passes it to Log, or calls one of the
 * facade's overloads directly with an identifier, an event and some text. Both routes turn the
 * event enum into a fixed label with GetEventName and turn state changes into text with
 * FormatStateChange, so entries and direct calls produce the same wording. The provider's
 * ServiceResponse is returned unchanged.
 */
using System;
using QuaraVik.Common.DAL;

namespace QuaraVik.Common.MeetingService
{
	public class ExternalMeetingLogEntry
	{
		#region Ctor
		/// <summary>
		/// The event label is resolved here, once, so an entry stores the text sent to the provider
		/// rather than the enum.
		/// </summary>
		private ExternalMeetingLogEntry(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingLogEvent logEvent, string description, string eventDetails)
		{
			ExternalMeetingID = externalMeetingID;
			EventName = ExternalMeetingLogFacade.GetEventName(logEvent);
			EventDescription = description;
			EventDetails = eventDetails;
		}
		#endregion

		#region Public Properties
		public ExternalMeetingIdentifier ExternalMeetingID { get; private set; }
		public string EventName { get; private set; }
		public string EventDescription { get; private set; }
		public string EventDetails { get; private set; }
		#endregion

		#region Factory Methods
		public static ExternalMeetingLogEntry Create(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingLogEvent logEvent, string description)
		{
			return new ExternalMeetingLogEntry(externalMeetingID, logEvent, description, null);
		}

		public static ExternalMeetingLogEntry Create(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingLogEvent logEvent, string description, string details)
		{
			return new ExternalMeetingLogEntry(externalMeetingID, logEvent, description, details);
		}

		/// <summary>
		/// string.Format throws FormatException when the format refers to more arguments than args
		/// holds, so a bad format fails while the entry is built, before anything is logged.
		/// </summary>
		public static ExternalMeetingLogEntry CreateFormat(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingLogEvent logEvent, string format, params object[] args)
		{
            return new ExternalMeetingLogEntry(externalMeetingID, logEvent, string.Format(format, args), null);
		}

		public static ExternalMeetingLogEntry CreateStateChange(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingState previousState, ExternalMeetingState newState)
		{
			return new ExternalMeetingLogEntry(externalMeetingID, ExternalMeetingLogEvent.StateChange, ExternalMeetingLogFacade.FormatStateChange(previousState, newState), null);
		}

		/// <summary>
		/// The description is serviceResponse.ToString(), so a null response throws
		/// NullReferenceException here.
		/// </summary>
		public static ExternalMeetingLogEntry Create(ExternalMeetingIdentifier externalMeetingID, ExternalMeetingLogEvent logEvent, ServiceResponse serviceResponse)
		{
			return new ExternalMeetingLogEntry(externalMeetingID, logEvent, serviceResponse.ToString(), null);
		}
		#endregion
	}

	public static class ExternalMeetingLogFacade
	{
		#region Public Static Methods
		/// <summary>
		/// Only the identifier, the event label and the description reach LogOperation.
		/// </summary>
		public static ServiceResponse Log(ExternalMeetingLogEntry logEntry)
		{
			if (logEntry == null) throw new ArgumentNullException("logEntry");
			
			return ProviderFactory.Singleton.ExternalMeetingProvider.LogOperation(logEntry.ExternalMeetingID, logEntry.EventName, logEntry.EventDescription);
		}

		public static ServiceResponse LogStateChange(ExternalMeetingIdentifier externalMeetingId, ExternalMeetingState previousState, ExternalMeetingState newState)
		{
			return Log(externalMeetingId, ExternalMeetingLogEvent.StateChange, FormatStateChange(previousState, newState));
		}

		public static ServiceResponse Log(ExternalMeetingIdentifier externalMeetingId, ExternalMeetingLogEvent logEvent, string description)
		{
			return ProviderFactory.Singleton.ExternalMeetingProvider.LogOperation(externalMeetingId, GetEventName(logEvent), description);
		}

		public static ServiceResponse Log(ExternalMeetingIdentifier externalMeetingId, ExternalMeetingLogEvent logEvent, ServiceResponse serviceResponse)
		{
			return ProviderFactory.Singleton.ExternalMeetingProvider.LogOperation(externalMeetingId, GetEventName(logEvent), serviceResponse.ToString());
		}
		#endregion

		#region Public Static Helper Methods
		/// <summary>
		/// The description is a composite format string filled from args; for example "Retry {0} of
		/// {1}" with 2 and 3 logs "Retry 2 of 3".
		/// </summary>
		public static ServiceResponse LogFormat(ExternalMeetingIdentifier externalMeetingId, ExternalMeetingLogEvent logEvent, string description, params object[] args)
		{
            return ProviderFactory.Singleton.ExternalMeetingProvider.LogOperation(externalMeetingId, GetEventName(logEvent), string.Format(description, args));
		}

		/// <summary>
		/// Maps StateChange, MeetingExists and CreateFailed to their own labels; every other event
		/// value, including values cast from unnamed numbers, is logged as "INFO".
		/// </summary>
		public static string GetEventName(ExternalMeetingLogEvent logEvent)
		{
			string result;

			switch (logEvent)
			{
				case ExternalMeetingLogEvent.StateChange:
					result = "STATE CHANGE";
					break;
				case ExternalMeetingLogEvent.MeetingExists:
					result = "MEETING EXISTS";
					break;
				case ExternalMeetingLogEvent.CreateFailed:
					result = "CREATE FAILED";
					break;
				default:
					result = "INFO";
					break;
			}
			return result;
		}
		#endregion

		#region Internal Static Helper Methods
		/// <summary>
		/// Renders both states by their enum names, so a move from state A to state B yields
		/// "From:A;To:B;".
		/// </summary>
		internal static string FormatStateChange(ExternalMeetingState previousState, ExternalMeetingState newState)
		{
			return string.Format("From:{0};To:{1};", previousState, newState);
		}
		#endregion
	}
}
