/*
 * Drives an RFID reader through HTTP-style GET commands sent over a ReaderTransport. Each reply is
 * checked for an err code inside a redirect URL, and that code becomes success, a fresh login and
 * repeat of the command, or an ApiException. Configuration calls (reader name, NTP server, read
 * points, notification priority, polling) send one command, check the reply with ParseResponse and
 * then usually call Commit, allowing two attempts before disconnecting. While polling is on, a
 * background thread wakes on notify or on a timeout and pulls events with QueryEvents into
 * tagCache. It then fires tagReadHandler with every tag whose duplicate-elimination window has
 * passed; the cache is shared with caller threads and changed only under lock(tagCache).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.Threading;
using System.Net.Sockets;
using System.Xml;

namespace TelbeLix
{
	/// <summary>
	/// Implements IXRSeriesReader for a reader reached through the "Autonomous" transport. One
	/// instance holds the login and connection flags, the read point details, the tag cache and the
	/// dispatcher thread for a single reader.
	/// </summary>
	internal class AutonomousReader : IXRSeriesReader
	{
		/// <summary>
		/// decodeResponse looks for this marker to find the redirect URL in a reply. It cuts the
		/// text from the marker up to the next META_TAG_END and splits that text into query
		/// parameters.
		/// </summary>
		const string URL_REDIRECT = "URL";
		const string META_TAG_END = ">";
		/// <summary>
		/// Name of the query parameter that carries the device's numeric status. Every reply
		/// handler reads it from the hashtable that decodeResponse returns.
		/// </summary>
		const string ERROR_PARAMETER = "err";
		/// <summary>
		/// Status codes the device reports in the err parameter. Each command passes a subset to
		/// ParseResponse, either in its success list or as keys of its message table. They are
		/// compared as integers after Int32.Parse.
		/// </summary>
		const int OPERATION_FAILED_ERRORCODE = 12;
		const int DB_OPEN_FAILED = 13;
		const int INVALID_USERNAME = 17;
		/// <summary>
		/// ParseResponse handles this code on its own path. It clears loggedIn and returns false,
		/// so the calling command logs in again and repeats itself.
		/// </summary>
		const int LOGIN_TIMEDOUT = 18;
		const int INVALID_PASSWORD = 28;
		const int ALREADY_LOGGED_IN = 62;
		const int INVALID_IPADDRESS = 23;
		const int HOST_NOT_FOUND = 65;
		const int VIEW_ONLY = 94;
		const int CANNOT_FIND_READER = 27;
		const int CANNOT_REACH_IP_ADDRESS = 71;
		const int CANNOT_FIND_TAG_FILTER = 73;
		const int TPP_PARAMETER_OUT_OF_RANGE = 129;
		const int INVALID_NAME = 19;
		const int INVALID_READ_POINT_TYPE = 20;
		const int INVALID_READ_POINT_SCAN_PERIOD = 21;
		const int MISSING_ARGUMENT = 34;
		const int NAME_ALREADY_USED = 39;
		const int READ_POINT_NOT_FOUND = 49;
		const int LAST_COMMAND_PENDING = 63;
		const int DESCRIPTION_INVALID = 80;
		const int READER_NOT_FOUND = 60;
		/// <summary>
		/// Listed as success by most read commands, by SetHostNotificationLink and by Commit. It is
		/// compared with the parsed integer, so "0" and "00" both match.
		/// </summary>
		const int SUCCESS_ERRORCODE = 0;
		const int SELECT_DEVICE = 43;
		const int INVALID_LINK_ERRORCODE = 46;
		const int PASSWORD_CONFIRM_FAILED = 54;
		const int SAME_PASSWORD = 55;
		const int INCORRECT_USERNAME = 57;
		const int NOT_ENOUGH_PRIVILEGES = 101;
		const int SPECIFY_AIR_PROTOCOL = 124;
		const int LINK_NOT_CHANGED = 125; //file with same content uploaded
		const int POLLING_STATE_ERROR = 126;
		const int REGION_NOT_SPECIFIED = 127;
		const int READER_IS_DISABLED = 128;
		const int NO_CHANGES_TO_COMMIT = 116;
		/// <summary>
		/// Commit accepts both codes. SetNTPServer, WriteTag, cpswd and PurgeAllTags accept only
		/// the first as success, and ReadModeOper's save step accepts only the second.
		/// </summary>
		const int COMMIT_SUCESS_ERRORCODE1 = 3008;
		const int COMMIT_SUCESS_ERRORCODE2 = 3009;
		/// <summary>
		/// Success codes of the startPolling command. EnablePolling and DisablePolling each list
		/// one of them, and ReadModeOper picks one of them to match the requested mode.
		/// </summary>
		const int ENABLE_POLLING_SUCCESS_CODE = 3004;
		const int DISABLE_POLLING_SUCCESS_CODE = 3005;
		/// <summary>
		/// Compared with SocketException.ErrorCode in Login to tell a socket shutdown apart from
		/// other transport failures.
		/// </summary>
		const int SOCKET_SHUTDOWN = 10058;
        /// <summary>
        /// Codes that WriteTag maps to readable messages. Any other non-success code there gets the
        /// default "Unable to write the id" text.
        /// </summary>
        const int INVALID_RFID_TAG_ID_HEX_VALUE  = 106;
        const int INVALID_RFID_USER_DATA_HEX_VALUE  =107;
        const int INVALID_RFID_KILL_CODE_HEX_VALUE  =108;
        const int INVALID_READ_POINT_SELECTION  =109;
        const int COMMAND_EXECUTION_TIMEOUT  =110;
        const int INVALID_COMMAND_OPTIONS  =111;
        const int INVALID_MOTION_SENSOR_CONFIG  =114;
        const int WRITE_LOCKED_TAG = 223;
        const int PAGE3_VERIFY_ERROR  = 232;
        const int PAGE2_VERIFY_ERROR  = 233;
        const int READUSERDATA_ERROR  = 235;
        const int BITREAD_ERROR  = 236;
        const int BITWRITEINHIBIT_ERROR = 237;
        const int BITWRITE_ERROR = 238;
        const int SKIPBIT_ERROR = 239;
        const int PAGE3_WRITE_ERROR = 240;
        const int PAGE2_WRITE_ERROR = 241;
        const int PAGE0_WRITE_ERROR  = 242;
        const int PAGE3_ERASE_ERROR = 243;
        const int PAGE2_ERASE_ERROR  = 244;
        const int PAGE0_ERASE_ERROR  = 245;
        const int PAGE3_LOCK_ERROR   = 246;
        const int PAGE2_LOCK_ERROR = 247;
        const int PAGE0_LOCK_ERROR = 248;
        const int NO_TAG_RESPONSE_ERROR   = 249;
        const int COMMAND_ERROR   = 250;
        const int CRC_ERROR   = 251;
        const int TRAVERSAL_ERROR   = 252;
        const int INVALIDPAGE_ERROR = 253;
        const int NOPAGETOPROGRAM  = 254;
        const int WRONGIDTYPE = 255;
        const int FUNCTION_NOT_EXECUTED = 256;

		/// <summary>
		/// Time at which the dispatcher last sent a batch. A tag whose ServerTime is later than
		/// this is sent at once, even inside its duplicate window. It starts at MinValue, so on the
		/// first pass any tag with a ServerTime passes that test.
		/// </summary>
		private DateTime lastReportTime = DateTime.MinValue;

        /// <summary>
        /// Set to 0 or 1 by GetReaderInfo() from the edit-reader page. ModifyReader sends it back
        /// unchanged as the singlePort parameter, so a name or description change keeps the
        /// reader's port mode.
        /// </summary>
        long singlePort;
        public long SinglePort
        {
            get
            {
                return singlePort;
            }
            set
            {
                singlePort = value;
            }
        }

		/// <summary>
		/// Duplicate-elimination window in milliseconds (default 60000, one minute). It controls
		/// how long a sent tag is held back before it is sent again, how long a deleted tag stays
		/// cached, and how long the dispatcher waits between passes.
		/// </summary>
		long duplicateEliminationTime = 60000L;
		public long DuplicateEliminationTime
		{
			get
			{
				return duplicateEliminationTime;
			}
			set
			{
				duplicateEliminationTime = value;
			}
		}

		/// <summary>
		/// Set once a login request goes through the transport. Logout clears it, and so does a
		/// LOGIN_TIMEDOUT reply. Login returns at once while it is true.
		/// </summary>
		private bool loggedIn;
		private ReaderTransport transport;
		/// <summary>
		/// Set by ConnectReader from the outcome of setting the notification link and refreshed by
		/// CheckIsConnected through Ping. Logout and DisconnectReader clear it.
		/// </summary>
		bool connected;
		/// <summary>
		/// Unlike the other two handler fields, this one is only ever given
		/// ProcessReaderNotification, which ReadTags registers with the transport.
		/// </summary>
		event ReaderNotificationEventHandler readerNotificationHandler;
		event ManagementEventHandler mgmtEventHandler;
		/// <summary>
		/// At most one tag handler is held, because RegisterForTagEvents ignores new handlers while
		/// one is set. The dispatcher thread invokes it with each batch.
		/// </summary>
		event TagReadEventHandler tagReadHandler;
		string hostNotificationLink = null;
		int disableReader ; //0-enabled (default) 1-disabled
		int payload; // 0 no 1 yes
		int motion  ;    // 0-no motion 1- motion RIGHT 2-motion Left 3 motion both
		int noLIB    ;  // 0
		/// <summary>
		/// Like the fields above, ip and app are sent unchanged with every modReader request built
		/// by ModifyReader.
		/// </summary>
		int ip = 1;
		int app = 255;
		ILogger logger;
		/// <summary>
		/// Non-null from StartReceiveThread until StopReceiveThread. StartReceiveThread checks it
		/// so that only one dispatcher runs at a time.
		/// </summary>
		Thread receiveThread;
		/// <summary>
		/// notify sets this to wake the dispatcher and make it query events. It is a manual-reset
		/// event, so the dispatcher resets it itself after waking.
		/// </summary>
		ManualResetEvent fetchTagsEvent = new ManualResetEvent(false);
		/// <summary>
		/// StopReceiveThread signals this to end the dispatcher loop. It is index 0 in the WaitAny
		/// array, and WaitAny reports the lowest signalled index, so a stop request wins over a
		/// pending fetch.
		/// </summary>
		ManualResetEvent shouldNotRun = new ManualResetEvent(false);
		/// <summary>
		/// Unix epoch in UTC. getTime adds the device's hexadecimal seconds to it.
		/// </summary>
		readonly DateTime EPOCH_TIME = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		/// <summary>
		/// GetReaderInfo(string) fills up to eight slots with each read point's port, class and
		/// name. EnableReadPoint looks up a read point's class here by name.
		/// </summary>
		ReadPointInfo ReadPntInfo = new ReadPointInfo();

		/// <summary>
		/// The getter returns the raw text after "Date:" in the device reply, with no parsing. The
		/// setter passes the string through to the setDateTime command and throws if SetDateTime
		/// reports -1.
		/// </summary>
		public string DeviceDateTime
		{
			get
			{
				return GetDateTime();
			}
			set
			{
				int x = SetDateTime(value);
				if (x == -1)
				{
					throw new ApiException("Failed to set the DateTime");
				}
			}
		}

		/// <summary>
		/// Each read fetches the NTP configuration page. Each write sends ntpConfig and commits,
		/// and throws when SetNTPServer returns -1.
		/// </summary>
		public string NTPServer
		{
			get
			{
				return GetNTPServer();
			}

			set
			{
				int x = SetNTPServer(value);
				if (x == -1)
				{
					throw new ApiException("Failed to set the NTP server");
				}
			}
		}
		/// <summary>
		/// Each read calls GetVersion, which logs in first if needed and then sends a getVersion
		/// request. Nothing is cached.
		/// </summary>
		public string FirmwareVersion
		{
			get
			{
				return GetVersion();
			}
		}

		/// <summary>
		/// Each read queries the device. Keys 1 to 8 stand for the option values a0, b0, c0, d0,
		/// a1, b1, c1 and d1. The result is null when the reply holds no options.
		/// </summary>
		public Dictionary<int, string> ActiveReadPointMap
		{
			get
			{
				return GetActiveReadPointMap();
			}
		}

		/// <summary>
		/// Each read sends emitDevTree and maps the read point index 0 to 7 found in each link to
		/// keys 1 to 8.
		/// </summary>
		public Dictionary<int, string> ReadPointMap
		{
			get
			{
				return GetReadPointMap();
			}
		}

		string readerName = String.Empty;
		/// <summary>
		/// The getter returns the name cached by ConnectReader. The setter checks the length,
		/// renames the reader on the device and commits, and updates the cached name only after
		/// that succeeds, so a failed change leaves the old name in place.
		/// </summary>
		public string ReaderName
		{
			get
			{
				return readerName;
			}
			set
			{
				IsValidReaderName(value);
				SetReaderName(value);
				readerName = value;
			}
		}

		string readerDesc = String.Empty;
		/// <summary>
		/// Same order as ReaderName: validate, send modReader with the current name kept, commit,
		/// then cache. An exception along the way leaves readerDesc unchanged.
		/// </summary>
		public string ReaderDescription
		{
			get
			{
				return readerDesc;
			}
			set
			{
				IsValidReaderDesc(value);
				SetReaderDescription(value);
				readerDesc = value;
			}
		}

		/// <summary>
		/// Read-only. It is filled only when ConnectReader parses the device tree, and stays empty
		/// if that parse fails.
		/// </summary>
		string readerSN = string.Empty;
		public string ReaderSN
		{
			get
			{
				return readerSN;
			}
		}

		/// <summary>
		/// Keyed by (tag id, read point name), so one tag seen by two read points gives two
		/// entries. Every insert, removal and clear happens under lock(tagCache), whether from a
		/// caller thread or the dispatcher.
		/// </summary>
		Dictionary<KeyValuePair<string, string>, Tag> tagCache = new Dictionary<KeyValuePair<string, string>, Tag>();
		/// <summary>
		/// UpdateCache records each read point for which a new tag is cached.
		/// SetDeleteFlagInTagCacheForTag walks these names to build every key for one tag id.
		/// </summary>
		Dictionary<string, string> readPointList = new Dictionary<string, string>(); // only building here name -name map

		/// <summary>
		/// Setting this replaces the transport used by every later command. Several methods cast it
		/// to HttpTransport.
		/// </summary>
		public ReaderTransport Transport
		{
			get
			{
				return transport;
			}
			set
			{
				transport = value;
			}
		}

		/// <summary>
		/// Gets the transport from TransportFactory under the name "Autonomous" and keeps the
		/// shared logger instance.
		/// </summary>
		public AutonomousReader(CommunicationSettings comm)
		{
			transport = TransportFactory.GetReaderTransport("Autonomous", comm);
			logger = Logger.GetInstance();
		}

		/// <summary>
		/// ReadTags registers this with the transport. Its body does nothing, so tags reach callers
		/// only through the polling dispatcher.
		/// </summary>
		private void ProcessReaderNotification(Object transportServer, ReaderNotificationEventArgs args)
		{
			//not interesting while polling
		}

		/// <summary>
		/// Drops the first and last character, splits on '?', and adds each name=value pair of the
		/// query to a hashtable. It returns null unless there is exactly one '?'. Example:
		/// "\"p?err=0&amp;x=1\"" becomes "p?err=0&amp;x=1" and yields err -&gt; "0" and x -&gt;
		/// "1". Hashtable.Add throws on a repeated name.
		/// </summary>
		static Hashtable decodeURL(string url)
		{
			Hashtable urlHash = new Hashtable();

			url = url.Substring(1, url.Length - 2);
			string[] urlParts = url.Split(new char[] { '?' });
			if (urlParts.Length != 2)
			{
				return null;
			}

			string parameters = urlParts[1];
			string[] queryParameters = parameters.Split(new char[] { '&' });

			foreach (string parameter in queryParameters)
			{
				string[] nvp = parameter.Split(new char[] { '=' });
				urlHash.Add(nvp[0], nvp[1]);
			}

			return urlHash;
		}

		/// <summary>
		/// Finds the first "URL" in the reply and cuts up to the next '&gt;'. It splits the query
		/// after '?' into pairs and trims '&gt;' and '"' from each value. It returns null when
		/// there is no "URL" or no single '?'. It throws ArgumentNullException for null or empty
		/// input and ArgumentException for a pair that is not exactly name=value. Example:
		/// URL=/p?err=0&amp;x=5"&gt; gives err -&gt; "0" and x -&gt; "5".
		/// </summary>
		static Hashtable decodeResponse(string response)
		{
			if (response == null || response.Length == 0)
			{
				throw new ArgumentNullException("response");
			}

			int index;
			index = response.IndexOf(URL_REDIRECT);
			if (index == -1)
			{
				return null;
			}

			int eoi; // end of index
			// eoi is the index of the '>' that closes the meta tag. The cut therefore includes
			// that '>', which is why values are trimmed below.
			eoi = response.IndexOf(META_TAG_END, index);
			response = response.Substring(index, eoi - index + 1);
			Hashtable urlHash = new Hashtable();

			string[] urlParts = response.Split('?');
			if (urlParts.Length != 2 || urlParts[1] == null)
			{
				return null;
			}

			string parameters = urlParts[1];
			string[] queryParameters = parameters.Split('&');

			for (int i = 0; i < queryParameters.Length; i++)
			{
				if (queryParameters[i] == null)
				{
					throw new ArgumentException("Invalid response - url has invalid parameters in query");
				}

				string[] nvp = queryParameters[i].Split(new char[] { '=' });
				if (nvp.Length != 2 || nvp[0] == null)
				{
					throw new ArgumentException("Invalid response - name or value is missing or repeated in parameter");
				}

				string temp = nvp[1];
				// The cut ends at '>', so the last value keeps the tag's closing quote and
				// bracket. Trimming both characters from each end leaves the bare value, for
				// example 5"> becomes 5.
				string strippedValue = temp.Trim(new Char[] { '>', '"' });
				// Uses the indexer rather than Add, so a repeated name keeps its last value
				// instead of throwing.
				urlHash[nvp[0]] = strippedValue;
			}

			return urlHash;
		}

		//returns true if event is to be sent, false  event is to be suppressed
		private bool UpdateCache(TagEventType eventType, DateTime? time, KeyValuePair<string, string> key, string tagType)
		{
			// Decides for one (tag, read point) key and returns true only when a new entry is
			// created for NewTag or VisibilityChanged; QueryEvents uses that result to report new
			// tags. An existing key refreshes its timestamp, increases ReadCount and clears
			// Deleted, but returns false. TagNotVisible flags a known tag for deletion, or caches
			// an unseen one as delete-pending. Any other event type, ThresholdEvent included,
			// leaves the cache unchanged.
			lock (tagCache)
			{
                if (tagCache.ContainsKey(key))
                {
                    // The staleness check needs timestamps on both sides. If either is null, the
                    // event is applied. Example: cached 10:00:05 and event 10:00:03 means the
                    // event is ignored.
                    if (tagCache[key].Timestamp != null
                        && time != null)
                    {
                        if (tagCache[key].Timestamp > time)
                        {
                            logger.Verbose("ignoring tag event with old timestamp  " + time + " time stamp in the cache " + tagCache[key].Timestamp + " tag id " + tagCache[key].TagId + " type " + eventType + " source " + tagCache[key].TagSource);
                            return false;
                        }
                    }
                }
				logger.Verbose("Update cache eventType : " + eventType);
				switch (eventType)
				{
					case TagEventType.NewTag:
					case TagEventType.VisibilityChanged:
						if (tagCache.ContainsKey(key))
						{
							logger.Verbose("Updating cache for existing tag " + tagCache[key].TagId + " source " + tagCache[key].TagSource);
							// Deleted is cleared so that a tag seen again within its window stays
							// cached and is not removed by the dispatcher.
							tagCache[key].Timestamp = time;
							tagCache[key].ReadCount = tagCache[key].ReadCount + 1;
							tagCache[key].Deleted = false;
						}
						else
						{
							// A first sighting starts ReadCount at 1. The read point is recorded
							// in readPointList so that deletion by tag id can later find this key.
							tagCache[key] = new Tag();
							tagCache[key].TagId = key.Key;
							tagCache[key].TagSource = key.Value;
							tagCache[key].Timestamp = time;
							tagCache[key].ReadCount = 1;
							tagCache[key].TagType = tagType;
							readPointList[key.Value] = key.Value;
							logger.Verbose("Updating cache for new tag " + tagCache[key].TagId + " source " + tagCache[key].TagSource);
							return true;
						}
						break;
					case TagEventType.TagNotVisible:
						if (tagCache.ContainsKey(key))
						{
							// Flags this tag id on every read point recorded so far, not only on
							// the read point in key.
							SetDeleteFlagInTagCacheForTag(key.Key);
						}
						else
						{
							tagCache[key] = new Tag();
							tagCache[key].TagId = key.Key;
							tagCache[key].TagSource = key.Value;
							tagCache[key].Timestamp = time;
							// An unseen tag that is reported not visible is cached with ReadCount
							// 0 and IsDeletePending. The dispatcher sends it once and then marks
							// it Deleted.
							tagCache[key].ReadCount = 0;
							tagCache[key].TagType = tagType;
							tagCache[key].IsDeletePending = true;
							logger.Verbose("Updating cache by setting delete pending for tag " + tagCache[key].TagId + " source " + tagCache[key].TagSource);
						}
						break;
				}
			}
			return false;
		}

		/// <summary>
		/// For each read point seen so far, flags the (tagId, read point) entry. An entry never
		/// sent gets IsDeletePending, so the dispatcher sends it once before it goes. An entry
		/// already sent becomes Deleted and is dropped once its window has passed.
		/// </summary>
		private void SetDeleteFlagInTagCacheForTag(string tagId)
		{
			// UpdateCache calls this while already holding lock(tagCache). Monitor locks are
			// re-entrant for the same thread, so this does not block.
			lock (tagCache)
			{
				foreach (string readPoint in readPointList.Keys)
				{
					KeyValuePair<string, string> key = new KeyValuePair<string, string>(tagId, readPoint);
					if (tagCache.ContainsKey(key))
					{
						logger.Verbose("Updating cache by removing tag " + tagId + " source " + readPoint);
						if (tagCache[key].LastReportTime == null)
						{
							tagCache[key].IsDeletePending = true;
						}
						else
						{
							tagCache[key].Deleted = true;
						}                        
					}
				}
			}
		}

		/// <summary>
		/// Flags every cached entry whose read point equals readPoint, with the same rule as above:
		/// never sent means delete-pending, already sent means Deleted. Only properties of the
		/// cached Tag objects change, not the dictionary itself, so enumerating Keys while doing so
		/// does not throw.
		/// </summary>
		private void SetDeleteFlagInTagCacheForReadPoint(string readPoint)
		{
			lock (tagCache)
			{
				foreach (KeyValuePair<string, string> kp in tagCache.Keys)
				{
					string tagId = kp.Key;
					string readPointReported = kp.Value;
					if (readPointReported.Equals(readPoint))
					{
						logger.Verbose("Updating cache by removing tag " + tagId + " source " + readPoint);
						if (tagCache[kp].LastReportTime == null)
						{
							tagCache[kp].IsDeletePending = true;
						}
						else
						{
							tagCache[kp].Deleted = true;
						}
					}
				}
			}
		}

		// seconds since Epoch
		DateTime getTime(string timeInEpoch)
		{
			// The input is a hexadecimal count of seconds since the epoch, and seconds times
			// 10,000,000 gives TimeSpan ticks. Example: "3C" is 60 seconds, so 600,000,000 ticks,
			// which is one minute past the epoch in UTC before conversion.
			DateTime localDateTime = EPOCH_TIME + new System.TimeSpan(HexDecode(timeInEpoch) * 1000L * 1000L * 10L);
			// EPOCH_TIME is marked Utc, so ToLocalTime shifts the result into the machine's time
			// zone.
			localDateTime = localDateTime.ToLocalTime();
			logger.Info("returning time -" + localDateTime);
			return localDateTime;
		}

		/// <summary>
		/// Maps a device reply to true, false or an exception. When the reply has an err code, a
		/// listed success code gives true, LOGIN_TIMEDOUT clears loggedIn and gives false, and any
		/// other code throws ApiException with the mapped or default message. Without an err code,
		/// or with an empty reply, implicitSuccess chooses between true and an exception. False
		/// therefore always means the login timed out, and callers respond by calling Login and
		/// repeating the command.
		/// </summary>
		private bool ParseResponse(string response, string defaultError, List<int> successCodes, 
								   Dictionary<int, string> errors, bool implicitSuccess)
		{
			if (response != null && response.Length != 0)
			{
				Hashtable hash = decodeResponse(response);

				if (hash != null && hash[ERROR_PARAMETER] != null)
				{
					// Int32.Parse throws FormatException on a non-numeric err value. That
					// exception is not caught here and reaches the caller.
					int code = Int32.Parse((string)hash[ERROR_PARAMETER]);
					// The success list is checked first, so a code that is both listed as success
					// and mapped in errors counts as success.
					if (successCodes != null && successCodes.Contains(code))
					{
						return true;
					}

					if (code == LOGIN_TIMEDOUT)
					{
						loggedIn = false;
						return false;
					}

					if (errors != null && errors.ContainsKey(code))
					{
						// The transport object is appended, so the message also says which reader
						// the failure came from.
						string errMsg = errors[code] + " - for " + transport;
						logger.Info(errMsg);
                        throw new ApiException(errMsg, code);
					}
					else
					{
						string errMsg = defaultError + "-failed with error code " + code + "  - for " + transport;
						logger.Info(errMsg);
                        throw new ApiException(errMsg, code);
					}
				}
				else
				{
					// This branch covers a reply with no redirect URL, or with a URL that carries
					// no err parameter. Commands that only read a page pass true here.
					if (implicitSuccess)
					{
						return true;
					}
					else
					{
						string errMsg = defaultError + "-error (status) parameter not found - for " + transport;
						logger.Info(errMsg);
						throw new ApiException(errMsg);
					}
				}
			}
			else
			{
				// An empty or null reply also counts as success when implicitSuccess is set.
				if (implicitSuccess)
				{
					return true;
				}

				string errMsg = defaultError + "-device sent empty response - for " + transport;
				logger.Info(errMsg);
				throw new ApiException(errMsg);
			}
		}

		//DispatchEvents
		private void StartReceiveThread()
		{
			// Starts the dispatcher only once: a second call while receiveThread is set does
			// nothing. The stop signal is reset and the cache emptied first, so the new thread
			// does not exit at once and does not send tags left from an earlier run.
			if (receiveThread != null)
			{
				return;
			}

			// Without this reset, a stop signalled earlier would make WaitAny return index 0 at
			// once and the new thread would exit.
			shouldNotRun.Reset();
			lock (tagCache)
			{
				tagCache.Clear();
			}
			receiveThread = new Thread(this.ReportPeriodicallyAndFetchTagsOnNotify);
			receiveThread.Name = "Event despatcher thread";
			receiveThread.Priority = ThreadPriority.Normal;
			receiveThread.Start();
		}

		private void StopReceiveThread()
		{
			// Signals shouldNotRun, waits up to one second for the thread to end, aborts it if it
			// is still alive, then forgets the thread and clears the cache. Any exception here is
			// swallowed, so DisablePolling and DisconnectReader are not interrupted by a failed
			// stop.
			try
			{
				if (receiveThread == null)
				{
					return;
				}

				shouldNotRun.Set();
				receiveThread.Join(1000);
				if (receiveThread.IsAlive)
				{
					// Abort raises ThreadAbortException in the dispatcher, which catches it, calls
					// ResetAbort and leaves its loop.
					receiveThread.Abort();
				}
				receiveThread = null;
				lock (tagCache)
				{
					tagCache.Clear();
				}
			}
			catch { }
		}

		//DispatchEvents
		void ReportPeriodicallyAndFetchTagsOnNotify()
		{
			// Loop: compute how long the oldest held-back tag still has to wait, then wait for
			// stop, notify or timeout. On notify it pulls events and waits again unless a new tag
			// arrived or the window had already run out. Otherwise it scans the cache and sends
			// every due tag in one NewTag batch. Transport and API errors are logged and the loop
			// goes on; any other exception ends the thread.
			try
			{
				logger.Info("Starting event despatch thread .......");

				// The oldest LastReportTime among tags held back in the last pass. It sets how
				// long the next wait lasts.
				DateTime lowestReportTime = DateTime.Now;

				while (true)
				{
					try
					{
						long waitTime = long.MaxValue;
						if (tagCache != null && tagCache.Count > 0)
						{
							// The wait ends when the tag that has waited longest becomes due
							// again. See adjustWaitTime for the numbers.
							waitTime = adjustWaitTime(lowestReportTime);
						}

						// A window already passed gives a negative remainder. Clamping it to 0
						// makes WaitAny return at once, so due tags go out without delay.
						if (waitTime < 0) { waitTime = 0; }

						// Index 0 is the stop event and index 1 the notify event. WaitTimeout
						// means the computed window ran out with no signal.
						int result = WaitHandle.WaitAny(new WaitHandle[] { shouldNotRun, fetchTagsEvent }, new TimeSpan(waitTime * TimeSpan.TicksPerMillisecond), false);

						if (result == 0)
						{
							logger.Info("Got should stop event");
							break;
						}
						else if (result == 1)
						{
							// The event is reset before QueryEvents runs, so a notify that arrives
							// during the query sets it again and is not lost.
							fetchTagsEvent.Reset();
							// A new tag in the cache, or a window that had already run out, goes
							// straight to the report pass. Otherwise the loop waits again with a
							// freshly computed time.
							if (QueryEvents() || waitTime <= 0)
							{
								//ignore waitTime and go ahead and process tag event right away
							}
							else
							{
								continue;
							}
						}
						else if (result == WaitHandle.WaitTimeout && !CheckIsConnected())
						{
							lock (tagCache)
							{
								tagCache.Clear();
							}
						}

						DateTime time = DateTime.Now;

						if (tagCache != null && tagCache.Count != 0)
						{
							logger.Info("Sending tags");
							IList tagList = new ArrayList();
							List<Tag> tagToDelete = new List<Tag>();
							// Starts at now and is lowered below to the earliest LastReportTime
							// among tags not sent in this pass.
							lowestReportTime = time;

							logger.Verbose("Current time stamp : " + time);

							lock(tagCache)
							{
								logger.Verbose("tagCache contains : " + tagCache.Count + " tags");
								foreach (Tag tag in tagCache.Values)
								{
									logger.Verbose("Current tag : " + tag.TagId);
									// Null for a tag never sent, otherwise LastReportTime plus the
									// window. Example: sent at 10:00:00 with the default 60000 ms
									// gives 10:01:00. A comparison with a null nullable DateTime
									// is false.
									DateTime? nextReportTime = tag.LastReportTime != null ? tag.LastReportTime + new TimeSpan(duplicateEliminationTime * TimeSpan.TicksPerMillisecond) : null;
									if (nextReportTime == null)
									{
										logger.Verbose("nextReportTime : null");
									}
									else 
									{
										logger.Verbose("nextReportTime : " + nextReportTime);
									}
									logger.Verbose("tag.Deleted : " + tag.Deleted);
									if (tag.Deleted)
									{
										// if we need to report the tag as to be deleted.
										if (nextReportTime <= time)
										{
											logger.Verbose("tag to be deleted");
											tagToDelete.Add(tag);
										}
									}
									else if (lastReportTime < tag.ServerTime || nextReportTime <= time)
									{	
										// A tag is sent when its ServerTime is later than the
										// previous batch or when its window has passed. A tag
										// never sent has no nextReportTime, so it depends on the
										// ServerTime test alone.
										logger.Verbose("tag to be added to event");
										tagList.Add(tag);
										// A delete-pending tag is sent once here, then marked
										// Deleted so that a later pass removes it after the
										// window.
										if (tag.IsDeletePending)
										{
											tag.Deleted = true;
										}

										// The send time becomes the start of this tag's next
										// duplicate window.
										tag.LastReportTime = time;
									}
									else
									{
										// A tag held back pulls lowestReportTime down to its own
										// last send, so the next wait ends when it becomes due. A
										// null LastReportTime compares false and is skipped.
										if (tag.LastReportTime < lowestReportTime)
										{
											lowestReportTime = tag.LastReportTime.Value;
										}
									}
								}

								if (tagToDelete != null)
								{
									if (tagToDelete.Count > 0)
									{
										logger.Verbose("Deleting tags from cache: " + tagToDelete.Count);
									}
									foreach (Tag t in tagToDelete)
									{
										// Removal happens after the loop over Values, because
										// removing entries while enumerating a Dictionary throws.
										tagCache.Remove(new KeyValuePair<string, string>(t.TagId, t.TagSource));
									}
								}
							}

							if (tagReadHandler != null && tagList.Count > 0)
							{
								logger.Verbose("Firing tag read event : " + tagList.Count);
								// The handler runs outside the lock and gets every due tag as a
								// single NewTag batch, whatever event produced each tag.
								tagReadHandler.Invoke(this, new TagListArgs(TagEventType.NewTag, tagList));
							}
							// Updated after every pass over a non-empty cache, even when nothing
							// was sent.
							lastReportTime = time;
						}
					}
					catch (ThreadAbortException)
					{
						// ResetAbort cancels the abort so that the thread can leave the loop
						// normally and log its exit.
						Thread.ResetAbort();
						break;
					}
					catch (XRTransportException e)
					{
						// Transport failures, such as an unreachable reader during QueryEvents, do
						// not stop the dispatcher. It tries again on the next wake-up.
						logger.Info("Unable to fetch tags - transport exception - continuing......." + e);
					}
					catch (ApiException e)
					{
						logger.Info("Unable to fetch tags - symbol exception - continuing......." + e);
					}
					catch (Exception e)
					{
						// Any other exception is rethrown to the outer catch, which logs it and
						// ends the thread.
						logger.Info("despatch thread got exception ......." + e);
						throw e;
					}
				}
			}
			catch (Exception e)
			{
				try
				{
					logger.Info("despatch thread got exception ......." + e);
				}
				catch
				{ }
			}
			finally
			{
				logger.Info("Exiting event despatch thread .......");
			}
		}

		private long adjustWaitTime(DateTime lowestReportTime)
		{
			// Remaining time of the window measured from lowestReportTime. Example: window 60000
			// ms, lowestReportTime 10:00:00 and now 10:00:30 gives 60000 - 30000 = 30000 ms.
			long tm = duplicateEliminationTime - (DateTime.Now - lowestReportTime).Ticks / TimeSpan.TicksPerMillisecond;
			return tm;
		}

		private void GetReaderInfo(out string readerName, out string readerDesc, out string readerSN)
		{
			// Sends emitDevTree, refreshes singlePort from the edit-reader page, and then reads
			// the second li/a anchor of the tree. Its text has the form "Name (SN:serial
			// Desc:text)". The outputs stay empty when the reply holds no <li>. A malformed anchor
			// text throws ApiException.
			readerName = string.Empty;
			readerDesc = string.Empty;
			readerSN = string.Empty;

			string httpRequest = "GET /cgi-bin/coreProxy?oper=emitDevTree  HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Failed to get reader name." + e.Message, e);
			}

            //Get emitReaderConfig info
            singlePort = GetReaderInfo();
			logger.Verbose("Response: " + response);
			List<int> successCode = new List<int>();
			successCode.Add(SUCCESS_ERRORCODE);
			Dictionary<int, String> errCodes = new Dictionary<int, String>();
			errCodes[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			// implicitSuccess is true, so a reply with no err code is parsed. False means the
			// login timed out: the method logs in and runs again.
			if (ParseResponse(response, "Unable to get reader name", successCode, errCodes, true))
			{
				int li = response.IndexOf("<li");

				if (li != -1)
				{
					string newResponse = response.Substring(li);
					// A bare '&' in an href is not legal XML, so it is escaped before loading, and
					// newlines are dropped from the markup.
					newResponse = newResponse.Replace("&", "&amp;");
					newResponse = newResponse.Replace("\n", "");
					XmlDocument doc = new XmlDocument();
					// Setting InnerXml throws XmlException unless the text from the first <li>
					// onward forms one well-formed element.
					doc.InnerXml = newResponse;
					string xpath = "li/a";
					XmlNodeList nodeList = doc.SelectNodes(xpath);

					// Exactly two anchors are expected, and the second one carries the reader
					// label.
					if (nodeList == null || nodeList.Count != 2)
					{
						string errStr = "Improper response recieved from the reader while getting the configuration";
						throw new ApiException(errStr);
					}

					if (nodeList[1] != null)
					{
						newResponse = nodeList[1].InnerText;

						// SN:.*Desc
						string[] temp = newResponse.Split(new char[] { '(' });
						// Exactly one '(' is allowed. The text before it is the reader name.
						if (temp == null || temp.Length != 2)
						{
							string errStr = "Improper response recieved from the reader while getting the configuration";
							throw new ApiException(errStr);
						}

						// Example: "Dock1 (SN:123 Desc:Front)" splits into "Dock1 " and "SN:123
						// Desc:Front)". The name is "Dock1", the SN runs from index 3 to the
						// "Desc:" at 7, giving "123", and the description "Front" starts at index
						// 12.
						readerName = temp[0].Trim();
						String SN = "SN:";
						int snIndex = temp[1].IndexOf(SN);
						if (snIndex == -1)
						{
							string errStr = "Improper response recieved from the reader while getting the configuration";
							throw new ApiException(errStr);
						}

						String Desc = "Desc:";
						int descIndex = temp[1].IndexOf(Desc);
						if (descIndex == -1)
						{
							// Without "Desc:", the serial runs to the end of the label, the
							// closing ')' is trimmed, and the description stays empty.
							snIndex += SN.Length;
							readerSN = temp[1].Substring(snIndex);
							readerSN = readerSN.TrimEnd(new char[] { ')' });
							readerDesc = String.Empty;
							return;
						}

						snIndex += SN.Length;
						readerSN = temp[1].Substring(snIndex, descIndex - snIndex);
						readerSN = readerSN.Trim();
						descIndex += Desc.Length;
						readerDesc = temp[1].Substring(descIndex);
						readerDesc = readerDesc.TrimEnd(new char[] { ')' });
						return;
					}
				}
			}
			else
			{
				// The login timed out: log in again and repeat the whole read.
				Login();
				GetReaderInfo(out readerName, out readerDesc, out readerSN);
			}
		}

        private long GetReaderInfo()
        {
            // Fetches editReaderPage and sets singlePort to 1 if the singlePort input with value 1
            // is marked checked, otherwise to 0. An empty reply leaves the previous value. The
            // value is both stored and returned.
            string httpRequest = "GET /cgi-bin/editReaderPage  HTTP/1.0\n\n";
            logger.Verbose("Command: " + httpRequest);
            string response = String.Empty;

            try
            {
                response = (string)transport.SendCommand(httpRequest);

                if (response.Length > 0)
                {
                    if (response.Contains("name=\"singlePort\" value=\"1\" checked"))
                    {
                        singlePort = 1;
                    }
                    else
                    {
                        singlePort = 0;
                    }
                }
            }
            catch (XRTransportException e)
            {
                throw new ApiException("Failed during Get editReaderPage cmd" + e.Message, e);
            }
            return (singlePort);
        }

        private long GetReaderInfo(string response)
        {
            // Parses up to eight "addReadPointPage" sections into ReadPntInfo.rp. For each it
            // reads the port digit after "rport=". If a "Class:" label exists, it also reads the
            // class up to ')' and the name between the '>' after "&status" and " (Zone:". maxports
            // counts the sections: exactly four gives portmode 0, any other count gives 1. Any
            // parsing error becomes ApiException.
            int i;
            int index = 0;
            int startOfSection, endOfName;
            int length = 0;
            int searchFrom = 0;
            string subsection = " ";

            try
            {
                ReadPntInfo.maxports = 0;
                //parsing & getting the readpoint info
                for (i = 0; i < 8; i++)
                {
                    startOfSection = response.IndexOf("addReadPointPage", searchFrom);

                    if (startOfSection == -1) { break; }

                    searchFrom = startOfSection + 1;
                    // Each section runs from one marker to the next one, or to the end of the
                    // reply. Example: markers at 100 and 250 give a first section of length 150
                    // starting at 100.
                    length = response.IndexOf("addReadPointPage", searchFrom);
                    if (length != -1)
                    {
                        length -= startOfSection; // from start of this to start of next
                    }
                    else
                    {
                        length = response.Length - startOfSection; // from start of this to end of response
                    }
                    subsection = response.Substring(startOfSection, length);

                    index = subsection.IndexOf("rport=");
                    // Skips the six characters of "rport=". Only one character is parsed, so each
                    // port is a single digit.
                    index += 6;
                    ReadPntInfo.rp[i].port = Int32.Parse(subsection.Substring(index, 1));
                    ReadPntInfo.maxports++;

                    index = subsection.IndexOf("Class:", 0);
                    if (index != -1)
                    {
                        startOfSection = index + 6;
                        length = subsection.IndexOf(")", startOfSection) - startOfSection;
                        ReadPntInfo.rp[i].clss = subsection.Substring(startOfSection, length);

                        index = subsection.IndexOf("&status", 0);
                        index = subsection.IndexOf(">", index) + 1;
                        startOfSection = index;
                        endOfName = subsection.IndexOf(" (Zone:", index);
                        length = endOfName - startOfSection;
                        ReadPntInfo.rp[i].name = subsection.Substring(startOfSection, length);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new ApiException("GetReaderInfo ==> " + ex.Message);
            }
            ReadPntInfo.portmode = (ReadPntInfo.maxports == 4) ? 0 : 1;
            return ReadPntInfo.portmode;
        }

        int SetReaderName(string newReaderName)
        {
            // Sends the current cached name as the old name and keeps the cached description. It
            // returns ModifyReader's result.
            return ModifyReader(readerName, newReaderName, readerDesc);
        }

        void SetReaderDescription(string desc)
        {
            // Passes the cached name as both the old and the new name, so only the description
            // changes.
            ModifyReader(readerName, readerName, desc);
        }

		int ModifyReader(string oldReaderName, string newReaderName, string desc)
		{
			// Spaces become '+' and '-' becomes %2d in all three text fields. Example: "Dock-1 A"
			// becomes "Dock%2d1+A". When the command is repeated after a login, the fields are
			// already encoded; encoding them again changes nothing, because neither '+' nor "%2d"
			// contains a space or '-'.
			oldReaderName = oldReaderName.Replace(' ', '+');
			oldReaderName = oldReaderName.Replace("-", "%2d");
			newReaderName = newReaderName.Replace(' ', '+');
			newReaderName = newReaderName.Replace("-", "%2d");
			desc = desc.Replace(' ', '+');
			desc = desc.Replace("-", "%2d");
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=modReader");
			str.Append("&oldname=" + oldReaderName);
			str.Append("&name=" + newReaderName);
			str.Append("&desc=" + desc);
            // The flags and port mode come from this object's cached fields, so every rename also
            // sends those values back unchanged.
            str.Append("&disable=" + disableReader.ToString());
			str.Append("&ip=" + ip.ToString());
		    str.Append("&payload=" + payload.ToString());
			str.Append("&app=" + app.ToString());
			str.Append("&motion=" + motion.ToString());
			str.Append("&noLIB=" + noLIB.ToString());
			str.Append("&singlePort=" + singlePort.ToString());
			str.Append("&membank=1");
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Failed to get reader name." + e.Message, e);
			}

			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			errors[INVALID_IPADDRESS] = "Not a legal IP address (1.0.0.0 - 255.255.255.255).";
			errors[CANNOT_FIND_READER] = "Cannot find the specified Reader.";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			errors[INVALID_NAME] = "Invalid Name.";
			errors[LAST_COMMAND_PENDING] = "Last command is still pending, Try again later.";
			errors[CANNOT_REACH_IP_ADDRESS] = "Cannot reach the specified IP Address.";
			errors[DESCRIPTION_INVALID] = "Description invalid.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			errors[TPP_PARAMETER_OUT_OF_RANGE] = "TPP parameter out of range, or invalid relationship (mtht<=mtgt<=mtlt).";
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);
			if (ParseResponse(response, "Unable to modify the reader ", successCodes, errors, true))
			{
				// Commit is tried twice. A failure on the first try is swallowed. A failure on the
				// second disconnects the transport and throws.
				try
				{
					if (Commit() == 0)
					{
						return 0;
					}
				}
				catch (ApiException) { }

				try
				{
					if (Commit() == 0)
					{
						return 0;
					}
				}
				catch (ApiException e)
				{
					transport.Disconnect();
					StringBuilder err = new StringBuilder();
					err.Append("Unable to modify the reader\n");
					err.Append("Commiting of configuration failed\n");
                    throw new ApiException(err.ToString(), e);
				}
				// Reached only when Commit returns a non-zero value without throwing.
				return -1;
			}
			else
			{
				Login();
				return ModifyReader(oldReaderName, newReaderName, desc);
			}
		}

		private Dictionary<int, string> GetActiveReadPointMap()
		{
			// Sends emitActiveReadPoints. Each <option> value is mapped to a key: a0, b0, c0, d0
			// become 1 to 4 and a1, b1, c1, d1 become 5 to 8, with the option text as the name.
			// Example: <option value="b1">Dock</option> sets key 6 to "Dock". Unknown values are
			// skipped. The result is null if the reply has no <option>.
			string httpRequest = "GET /cgi-bin/coreProxy?oper=emitActiveReadPoints  HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;
			Dictionary<int, String>  retVal = null;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting read point information failed." + e.Message, e);
			}

			logger.Verbose("Response: " + response);
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);

			if (ParseResponse(response, "Unable to get active read points", successCodes, null, true))
			{
				int option = response.IndexOf("<option");
				if (option != -1)
				{
					string newResponse = response.Substring(option);
					// Several sibling <option> elements need one root element before XmlDocument
					// accepts them.
					newResponse = "<ReadPoints>" + newResponse + "</ReadPoints>";
					XmlDocument doc = new XmlDocument();
					doc.InnerXml = newResponse;
					XmlNodeList readPoints = doc.GetElementsByTagName("option");
	                
					if (readPoints != null)
					{
						retVal = new Dictionary<int, string>(readPoints.Count);
						for (int i = 0; i < readPoints.Count; i++)
						{
							// An option without a value attribute makes this line throw
							// NullReferenceException.
							string readPointValue = readPoints[i].Attributes["value"].InnerText;
							string readPointName = readPoints[i].InnerText;

							switch (readPointValue)
							{
								case "a0":
									retVal[1] = readPointName;
									break;
		
								case "b0":
									retVal[2] = readPointName;
									break;

								case "c0":
									retVal[3] = readPointName;
									break;

								case "d0":
									retVal[4] = readPointName;
									break;

								case "a1":
									retVal[5] = readPointName;
									break;

								case "b1":
									retVal[6] = readPointName;
									break;

								case "c1":
									retVal[7] = readPointName;
									break;

								case "d1":
									retVal[8] = readPointName;
									break;

								default:
									break;
							}
						}
					}
				}
			}
			else
			{
				Login();
				return GetActiveReadPointMap();
			}

			return retVal;
		}

		private string[] GetActiveReadPoints()
		{
			// Same request as GetActiveReadPointMap, but it returns the option texts in document
			// order. The text from the first <option> is loaded as it is, without the wrapping
			// root that GetActiveReadPointMap adds.
			string httpRequest = "GET /cgi-bin/coreProxy?oper=emitActiveReadPoints  HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;
			string[] readPointNames = null;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting read point information failed." + e.Message, e);
			}

			logger.Verbose("Response: " + response);
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);

			if (ParseResponse(response, "Unable to get active read points", successCodes, null, true))
			{
				int option = response.IndexOf("<option");
				if (option != -1)
				{
					string newResponse = response.Substring(option);
					XmlDocument doc = new XmlDocument();
					doc.InnerXml = newResponse;
					XmlNodeList readPoints = doc.GetElementsByTagName("option");

					if (readPoints != null)
					{
						readPointNames = new string[readPoints.Count];
						for (int i = 0; i < readPoints.Count; i++)
						{
							string readPointValue = readPoints[i].Attributes["value"].InnerText;
							string readPointName = readPoints[i].InnerText;
							readPointNames[i] = readPointName;
						}
					}
				}
			}
			else
			{
				Login();
				return GetActiveReadPoints();
			}

			return readPointNames;
		}

		//get all define readpoints
		private Dictionary<int, string> GetReadPointMap()
		{
			// Sends emitDevTree. Each li/ol/li/a anchor is one read point: its name is the anchor
			// text cut before '(', and the third '&'-separated part of its href holds an index
			// from 0 to 7. That index becomes a key from 1 to 8.
			string httpRequest = "GET /cgi-bin/coreProxy?oper=emitDevTree  HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);

			string response = String.Empty;
			Dictionary<int, string> retVal = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting read point information failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);
			
			if (ParseResponse(response, "Unable to get read points", successCodes, null, true))
			{
				int li = response.IndexOf("<li");
				if (li != -1)
				{
					string newResponse = response.Substring(li);

					newResponse = newResponse.Replace("&", "&amp;");
					newResponse = newResponse.Replace("\n", "");

					XmlDocument doc = new XmlDocument();
					doc.InnerXml = newResponse;
					string xpath = "li/ol/li/a";
					XmlNodeList nodeList = doc.SelectNodes(xpath);
					if (nodeList != null)
					{
						retVal = new Dictionary<int, string>(nodeList.Count);
						for (int i = 0; i < nodeList.Count; i++)
						{
							string href = nodeList[i].Attributes["href"].InnerText;
							string name = nodeList[i].InnerText;

							li = name.IndexOf("(");
							if (li != -1)
							{
								name = name.Substring(0, li).Trim();
							}

							string[] tmp = href.Split(new char[] { '&' });
							// Example: href "p?a=1&b=2&rp=3" gives "rp=3", then "3", which becomes
							// key 4. An href with fewer than three parts throws
							// IndexOutOfRangeException.
							string last = tmp[2];
							tmp = last.Split(new char[] { '=' });
							switch (tmp[1])
							{
								case "0":
									retVal[1] = name;
									break;
								case "1":
									retVal[2] = name;
									break;
								case "2":
									retVal[3] = name;
									break;
								case "3":
									retVal[4] = name;
									break;
								case "4":
									retVal[5] = name;
									break;
								case "5":
									retVal[6] = name;
									break;
								case "6":
									retVal[7] = name;
									break;
								case "7":
									retVal[8] = name;
									break;
								default:
									break;
							}
						}
					}
				}
			}
			else
			{
				Login();
				return GetReadPointMap();
			}

			return retVal;
		}

		private string GetDateTime()
		{
			// Returns the text between "Date:" and the next newline, trimmed. The result is empty
			// if either marker is missing. The text is not parsed into a DateTime.
			string httpRequest = "GET /cgi-bin/coreProxy?oper=getDateTime  HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;
            string dateTime = String.Empty;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting Date Time information failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);
			if (ParseResponse(response, "Unable to get the Date Time", successCodes, null, true))
			{
				string dateString = "Date:";
				int dateStringIndex = response.IndexOf(dateString);
				if (dateStringIndex != -1)
				{
					dateStringIndex += dateString.Length;
					int newLinePos = response.IndexOf("\n", dateStringIndex);
					if (newLinePos != -1)
					{
						dateTime = response.Substring(dateStringIndex, newLinePos - dateStringIndex).Trim();
					}
				}
			}
			else
			{
				Login();
				return GetDateTime();
			}
            return dateTime;
		}

		private int SetDateTimeHtml(int year, int month, int day, int hour, int minute, int sec)
		{
			// Each field is padded to four digits with "D4". Example: month 3 is sent as "0003"
			// and year 2024 as "2024". implicitSuccess is false, so the reply must carry an err
			// code.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=setDateTimeHtml");
			str.Append("&year=" + year.ToString("D4"));
			str.Append("&mon=" + month.ToString("D4"));
			str.Append("&mday=" + day.ToString("D4"));
			str.Append("&hour=" + hour.ToString("D4"));
			str.Append("&min=" + minute.ToString("D4"));
			str.Append("&sec=" + sec.ToString("D4"));
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting Date time failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);

			if (ParseResponse(response, "Unable to set the Date Time ", successCodes, errors, false))
			{
				return 0;
			}
			else
			{
				Login();
				return SetDateTimeHtml(year, month, day, hour, minute, sec);
			}
		}

		private int SetNTPServer(string server)
		{
			// The server text goes into the query without encoding. The only code accepted as
			// success is COMMIT_SUCESS_ERRORCODE1, and a reply without an err code throws.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=ntpConfig");
			str.Append("&server=" + server);
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting NTP server failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[INVALID_IPADDRESS] = "Not a legal IP address (1.0.0.0 - 255.255.255.255).";
			errors[HOST_NOT_FOUND] = "Cannot find the specified Host Address.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			List<int> successCodes = new List<int>();
			successCodes.Add(COMMIT_SUCESS_ERRORCODE1);
			if (ParseResponse(response, "Unable to set the NTP server ", successCodes, errors, false))
			{
				try
				{
					if (Commit() == 0)
					{
						return 0;
					}
				}
				catch (ApiException) { }

				try
				{
					if (Commit() == 0)
					{
						return 0;
					}
				}
				catch (ApiException e)
				{
					transport.Disconnect();
					StringBuilder err = new StringBuilder();
					err.Append("Unable to set the NTP server\n");
					err.Append("Commiting of configuration failed\n");
                    throw new ApiException(err.ToString(), e);
				}
			}
			else
			{
				Login();
				return SetNTPServer(server);
			}
			// Returned when both Commit calls give a non-zero value without throwing. The
			// NTPServer setter turns -1 into an exception.
			return -1;
		}

		private int SetDateTime( string dateTime)
		{
			// The success list is empty. Any err code other than LOGIN_TIMEDOUT throws, and a
			// reply without an err code counts as success.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=setDateTime");
			str.Append("&input=" + dateTime);
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting Date time failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			List<int> successCodes = new List<int>();
			if (ParseResponse(response, "Unable to set the Date Time ", successCodes, errors, true))
			{
				return 0;
			}
			else
			{
				Login();
				return SetDateTime(dateTime);
			}
		}

		/// <param name="hexTagId">hex string</param>
		public int WriteTag(string hexTagId, int antennaPort, bool writeId, bool lockId, bool lockData)
		{
			// lockId takes precedence over writeId: when both are set, only lockId=1 is sent.
			// userData and killCode are always sent empty. Success requires
			// COMMIT_SUCESS_ERRORCODE1, and a reply with no err code throws.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=writeTag");
			str.Append("&id=" + hexTagId);
			if (lockId)
			{
				str.Append("&lockId=1");
			}
			else if(writeId)
			{
				str.Append("&erasedId=1");
				str.Append("&writeId=1");
			}

			str.Append("&userData=");
			if (lockData)
			{
				str.Append("&lockData=1");
			}
			str.Append("&killCode=");

			// Ports 1 to 8 map to A0, B0, C0, D0, A1, B1, C1, D1, so port 6 sends "&antenna=B1".
			// Any other value leaves out the antenna parameter.
			switch (antennaPort)
			{
				case 1:
					str.Append("&antenna=A0");
					break;

				case 2:
					str.Append("&antenna=B0");
					break;

				case 3:
					str.Append("&antenna=C0");
					break;
	
				case 4:
					str.Append("&antenna=D0");
					break;

				case 5:
					str.Append("&antenna=A1");
					break;

				case 6:
					str.Append("&antenna=B1");
					break;

				case 7:
					str.Append("&antenna=C1");
					break;

				case 8:
					str.Append("&antenna=D1");
					break;

				default:
					break;
			}

			str.Append("&action=0"); 
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting Date time failed." + e.Message, e);
			}

			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			errors[INVALID_RFID_TAG_ID_HEX_VALUE] = "Invalid RFID tag ID hexadecimal value.";
			errors[INVALID_RFID_USER_DATA_HEX_VALUE] = "Invalid RFID tag user data hexadecimal value.";
			errors[INVALID_RFID_KILL_CODE_HEX_VALUE] = "Invalid RFID tag kill code hexadecimal value.";
			errors[INVALID_READ_POINT_SELECTION] = "Invalid read point selection.";
			errors[COMMAND_EXECUTION_TIMEOUT] = "Command execution timed out.";
			errors[INVALID_COMMAND_OPTIONS] = "Invalid command options.";
			errors[WRITE_LOCKED_TAG] = "Attempt to write to locked tag";
			errors[PAGE3_VERIFY_ERROR] = "Page3VerifyError";
			errors[PAGE2_VERIFY_ERROR] = "Page2VerifyError";
			errors[READUSERDATA_ERROR] = "ReadUserDataError\t";
			errors[BITREAD_ERROR] = "BitReadError";
			errors[BITWRITEINHIBIT_ERROR] = "BitWriteInhibitError";
			errors[BITWRITE_ERROR] = "BitWriteError";
			errors[SKIPBIT_ERROR] = "SkipBitError";
			errors[PAGE3_WRITE_ERROR] = "Page3WriteError";
			errors[PAGE2_WRITE_ERROR] = "Page2WriteError";
			errors[PAGE0_WRITE_ERROR] = "Page0WriteError";
			errors[PAGE3_ERASE_ERROR] = "Page3EraseError";
			errors[PAGE2_ERASE_ERROR] = "Page2EraseError";
			errors[PAGE0_ERASE_ERROR] = "Page0EraseError";
			errors[PAGE3_LOCK_ERROR] = "Page3LockError";
			errors[PAGE2_LOCK_ERROR] = "Page2LockError";
			errors[PAGE0_LOCK_ERROR] = "Page0LockError";
			errors[NO_TAG_RESPONSE_ERROR] = "NoTagResponseError";
			errors[COMMAND_ERROR] = "CommandError";
			errors[CRC_ERROR] = "CRCError";
			errors[TRAVERSAL_ERROR] = "TraversalError ";
			errors[INVALIDPAGE_ERROR] = "InvalidPageError";
			errors[NOPAGETOPROGRAM] = "NoPageToProgram";
			errors[WRONGIDTYPE] = "WrongIDType";
            errors[FUNCTION_NOT_EXECUTED] = "Function was not executed.";
			List<int> successCodes = new List<int>();
			successCodes.Add(COMMIT_SUCESS_ERRORCODE1);
			if (ParseResponse(response, "Unable to write the id", successCodes, errors, false))
			{
				return 0;
			}
			else
			{
				Login();
				return WriteTag(hexTagId, antennaPort, writeId, lockId, lockData);
			}
		}

		private string GetNTPServer()
		{
			// Reads ntpConfigPage and returns the text in single quotes after "value=", following
			// the SNTP label. Example: value='ntp1' gives "ntp1". A missing marker or empty quotes
			// gives an empty string.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/ntpConfigPage");
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting NTP server failed." + e.Message, e);
			}
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			List<int> successCodes = new List<int>();
			if (ParseResponse(response, "Unable to get the NTP server ", successCodes, errors, true))
			{
				try
				{
					int index = response.IndexOf("SNTP Server Name or IP Address:");
					if (index != -1)
					{
						index = response.IndexOf("value=", index);
						if (index != -1)
						{
							int startIndex = response.IndexOf('\'', index);
							if (startIndex != -1)
							{
								startIndex = startIndex + 1;
								int endIndex = response.IndexOf('\'', startIndex);

								if (startIndex != endIndex)
								{
									string temp = response.Substring(startIndex, endIndex - startIndex);
									return temp;
								}
							}
						}
					}
				}
				catch { }

				return String.Empty;
			}
			else
			{
				Login();
				return GetNTPServer();
			}
		}

		private int AddReadPointClass(string readPointClassName, ReadPointType readPointType,
								ScanType scanType, int gain, int hops, string filter, int wgain,
								MotionSensorType motion, bool cls0, bool cls1, bool gen2, bool iso6b)
		{
			// Enum and bool arguments are sent as integers, for example gen2 true becomes
			// "&gen2=1". The filter and name go in without encoding.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=addReadPointClass");
			str.Append("&name=" + readPointClassName);
			str.Append(String.Format("&type={0}",Convert.ToInt32(readPointType)));
			str.Append(String.Format("&scan={0}", Convert.ToInt32(scanType)));

			str.Append(String.Format("&gain={0}", gain));
			str.Append(String.Format("&hops={0}", hops));
			str.Append("&filter=" + filter);
			str.Append(String.Format("&wgain={0}", wgain));
			str.Append(String.Format("&motion={0}", Convert.ToInt32(motion)));
			str.Append(String.Format(@"&cls0={0}", Convert.ToInt32(cls0)));
			str.Append(String.Format(@"&cls1={0}", Convert.ToInt32(cls1)));
			str.Append(String.Format(@"&gen2={0}", Convert.ToInt32(gen2)));
			str.Append(String.Format(@"&iso6b={0}", Convert.ToInt32(iso6b)));

			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Failed to add ReadPoint Class." + e.Message, e);
			}
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			errors[INVALID_NAME] = "Invalid Name.";
			errors[INVALID_READ_POINT_TYPE] = "Invalid Read Point Type.";
			errors[INVALID_READ_POINT_SCAN_PERIOD] = "Invalid Read Point Scan Period.";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			errors[CANNOT_FIND_TAG_FILTER] = "Cannot find the specified Tag Filter.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			errors[INVALID_MOTION_SENSOR_CONFIG] = "Invalid motion sensor configuration.";
			errors[SPECIFY_AIR_PROTOCOL] = "Must specify air protocol.";
			List<int> successCodes = new List<int>();
			// Only LINK_NOT_CHANGED is listed as success. A reply with no err code also counts as
			// success, because implicitSuccess is true.
			successCodes.Add(LINK_NOT_CHANGED);
			if (ParseResponse(response, "Unable to add ReadPoint Class ", successCodes, errors, true))
			{
				return 0;
			}
			else
			{
				Login();
				return AddReadPointClass(readPointClassName, readPointType, scanType, gain,
											hops, filter, wgain, motion, cls0, cls1, gen2, iso6b);
			}
		}

		private string GetVersion()
		{
			// Logs in first, or returns at once if already logged in. Ping relies on this, so a
			// successful ping means both login and the version request worked.
			try
			{
				Login();
			}
			catch (ApiException e)
			{
				string errStr="Unable to connect to the reader. Login failed\n" + e.Message;
				throw new ApiException(errStr, e);
			}

			string httpRequest = "GET /cgi-bin/coreProxy?oper=getVersion\r\n/ HTTP/1.1"
				+ "\r\nUser-Agent: C#.NET Symbol RFID API"
				+ "\r\nHost: " + transport.GetCommunicationSettings().ReaderIpAddress
				+ "\r\nAccept: text/html"
				+ "\r\nConnection: Keep-alive\r\n\r\n";
			string response;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
				logger.Verbose("Response: " + response);
				if (response != null && response.Length != 0)
				{
					// The split stops after seven newlines, so the eighth element holds the rest
					// of the reply, taken as the version text. A reply with fewer lines gives
					// null.
					string[] temp = response.Split(new char[] { '\n' }, 8);
					return temp.Length >= 8 ? temp[7] : null;
				}
				else
				{
					string errStr = "Unable to get firmware version";
					throw new ApiException(errStr);
				}
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Unable to get firmware version\n" + e.Message, e);
			}
		}

		bool IsValidReaderName(string newReaderName)
		{
			// A valid name has 1 to 32 characters. A bad name throws ArgumentException instead of
			// returning false.
			if (newReaderName == null || newReaderName == String.Empty)
			{
				throw new ArgumentException("Invalid Reader Name: Cannot be Empty");
			}
			if (newReaderName.Length > 32)
			{
				throw new ArgumentException("Invalid Reader Name: The valid length of reader name is 1 to 32");
			}

			return true;
		}

		bool IsValidReaderDesc(string newReaderDesc)
		{
			// Only the upper bound of 32 characters is checked, so an empty description passes.
			if (newReaderDesc.Length > 32)
			{
				throw new ArgumentException("Invalid reader description : The valid length of reader description is 1 to 32");
			}

			return true;
		}

		public bool IsConnected()
		{
			// Returns the cached flag without contacting the reader. CheckIsConnected is the call
			// that refreshes it.
			lock (this)
			{
				return connected;
			}
		}

		public bool CheckIsConnected()
		{
			lock (this)
			{
				// Refreshes the flag by pinging the reader, which means a login followed by a
				// version request. The dispatcher calls this on each timeout.
				connected = this.Ping();
				return connected;
			}
		}

		public void RegisterForTagEvents(TagReadEventHandler handler)
		{
			logger.Verbose("Symbol reader registering for tag read events");
			// Only the first handler is kept. Later calls are ignored until UnRegisterForTagEvents
			// clears it.
			if (tagReadHandler == null)
			{
				tagReadHandler += handler;
			}
		}

		public void UnRegisterForTagEvents(TagReadEventHandler handler)
		{
			if (tagReadHandler != null)
			{
				tagReadHandler -= handler;
			}
		}

		public void RegisterForManagementEvents(ManagementEventHandler handler)
		{
			// The handler is also registered with the transport, which must be an HttpTransport or
			// the cast throws InvalidCastException.
			mgmtEventHandler += handler;
			if (transport != null)
			{
				((HttpTransport)transport).RegisterForTransportManagementEvents(handler);
			}
		}

		public void UnRegisterForManagementEvents(ManagementEventHandler handler)
		{
			mgmtEventHandler -= handler;
			if (transport != null)
			{
				((HttpTransport)transport).UnRegisterForTransportManagementEvents(handler);
			}
		}

		public void ReadTags()
		{
			// The handler is created once and reused, so StopReadTags can unregister the same
			// delegate instance.
			if (readerNotificationHandler == null)
			{
				readerNotificationHandler = new ReaderNotificationEventHandler(ProcessReaderNotification);
			}

			// first register for reader notifications and then register callback
			((HttpTransport)transport).RegisterForReaderNotifications(readerNotificationHandler);
		}

		public void StopReadTags()
		{
			if (readerNotificationHandler != null)
			{
				((HttpTransport)transport).UnRegisterForReaderNotifications(readerNotificationHandler);
			}
		}

		public int ConnectReader()
		{
			// Reads the name, description and serial; a failure there is only logged. It then
			// points the reader's host notification link at the local HttpTransportServer,
			// retrying once after one second, and commits. If the retry throws, it logs out and
			// rethrows. It returns 0 after a successful Commit and -1 otherwise.
			try
			{
				GetReaderInfo(out readerName, out readerDesc, out readerSN);
			}
			catch (Exception e)
			{
				logger.Error("Failed to get reader info." + e.Message);
			}

			lock (this)
			{
				// Clears any stop request left from an earlier session before the notification
				// link is set.
				shouldNotRun.Reset();

				HttpTransportServer transportServer = HttpTransportServer.GetInstance();
				string link = CreateNotificationLink(transportServer.HostIPAddress, transportServer.HostPortNumber);
				try
				{
					// connected becomes true only when the link command returns 0. An exception
					// leaves it false, which triggers the single retry.
					connected = SetHostNotificationLink(link) == 0;
				}
				catch (ApiException e)
				{
					logger.Warning("set host notification link failed with exception - trying again" + e);
				}

				try
				{
					if (!connected)
					{
						Thread.Sleep(1000); // sleep a second
						connected = SetHostNotificationLink(link) == 0;
					}
				}
				catch (Exception e)
				{
					logger.Warning("set host notification link failed with exception" + e);
				    Logout(); // log out of reader since we cant communicate back to reader
					throw e;
				}

				try
				{
					if (Commit() == 0)
					{
						return 0;
					}
				}
				catch (ApiException e) 
				{ 
					logger.Warning("saving configuration failed with exception - trying again" + e);
				}

				if( Commit()== 0)
				{
					return 0;
				}
				return -1;
			}
		}

		public int DiscardChanges()
		{
			// Does not use ParseResponse. Only err code 3001 counts as success. Other codes return
			// -1, and a reply with no redirect URL also returns -1.
			string httpRequest = string.Empty;
			string response = string.Empty;
			httpRequest = "GET /consoleProxy?oper=discardConfigChange HTTP/1.0\n\n";

			logger.Info("AutonomousReaderModule:DiscardChanges:Command: " + httpRequest);

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				string errStr = "Unable to discard configuration. Request timed out\n" + e.Message;
				throw new ApiException(errStr, e);
			}

			if (response != null)
			{
				Hashtable hash = decodeResponse(response);

				if (hash != null)
				{
					int code = Int32.Parse((string)hash[ERROR_PARAMETER]);
					if (code == 3001)
					{
						logger.Info("Successfully discarded the configuration");
						return (0);
					}
					else
					{
						logger.Info(" Unsuccessful in discarded the configuration");
						return (-1);
					}
				}
			}
			else
			{
				string err = "Unable to discard configuration";
				throw new ApiException(err, null);
			}

			return -1;
		}

		public int Login()
		{
			// Returns 0 without a request while loggedIn is set. Otherwise it sends the
			// credentials as query parameters and checks the reply. A bad username, a bad password
			// or another administrator already logged in throws through ParseResponse.
			if (loggedIn)
			{
				return 0;
			}

			logger.Info(" AutonomousReaderModule::Login User Name :" + transport.GetCommunicationSettings().UserName);
			StringBuilder str = new StringBuilder();
			str.Append("GET /loginProxy?oper=login");
			if (transport != null)
			{
				str.Append("&name=" + transport.GetCommunicationSettings().UserName);
				str.Append("&pswd=" + transport.GetCommunicationSettings().Password);
			}

			str.Append(" HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Info("AutonomousReaderModule:Login:Command: GET /loginProxy?oper=login&name=" + transport.GetCommunicationSettings().UserName);
			string response = null;
			
			// The loop makes one attempt. A socket-shutdown error sleeps 100 ms and leaves the
			// loop with loggedIn still false, which leads to the exception below.
			for(int i = 0; i < 1; i++)
			{
				try
				{
					response = (string)transport.SendCommand(httpRequest);
					loggedIn = true;
				}
				catch (XRTransportException e)
				{
					SocketException socketException = e.InnerException as SocketException;
					if (socketException != null && socketException.ErrorCode == SOCKET_SHUTDOWN)
					{
						Thread.Sleep(100);
						continue;
					}
					throw new ApiException("Login failed.\n" + e.Message, e);
				}
				break;
			}

			if (!loggedIn)
			{
				throw new ApiException("Login failed - socket exception - " + SOCKET_SHUTDOWN + " - maximum retries " + 1 + " exceeded");
			}

			logger.Info(response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			// The message table is built after the request, so it can quote the configured
			// username.
			errors[INVALID_USERNAME] = "Invalid username: '" + transport.GetCommunicationSettings().UserName + "'";
			errors[INVALID_PASSWORD] = "Invalid password";
			errors[ALREADY_LOGGED_IN] = "Another Administrator is currently logged in. Try again later";

			if (ParseResponse(response, "Couldn't log into the device.", null, errors, true))
			{
				logger.Info("Successfully logged in to the device");
				return (0);
			}
			else
			{
				return (-1);
			}
		}

		public int SetEventNotificationPriority(TagEventType eventType, EventNotificationPriority eventPriority, long seconds)
		{
			// Builds setNotifyOption from the event and priority. Example: VisibilityChanged,
			// Moderated and 30 give "&name=Visibility+Changed&option=2&mod=30". seconds is used
			// only for Moderated.
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/consoleProxy?oper=setNotifyOption");

			if (eventType.Equals(TagEventType.NewTag))
			{
				str.Append("&name=New+Tag");
			}
			else if (eventType.Equals(TagEventType.TagNotVisible))
			{
				str.Append("&name=Tag+Not+Visible");
			}
			else if (eventType.Equals(TagEventType.VisibilityChanged))
			{
				str.Append("&name=Visibility+Changed");
			}

			if (eventPriority.Equals(EventNotificationPriority.Never))
			{
				str.Append("&option=0");
			}
			else if (eventPriority.Equals(EventNotificationPriority.Immediate))
			{
				str.Append("&option=1");
			}
			else if (eventPriority.Equals(EventNotificationPriority.Moderated))
			{
				str.Append("&option=2");
				str.Append("&mod=" + seconds);
			}
			str.Append(" HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Info("AutonomousReaderModule:SetEventNotificationPriority:Command: " + httpRequest);
			string response = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				switch (e.ErrorCode)
				{
					case 1:
						throw new ApiException("Setting Event Notification Priority failed.\n" + e.Message, e);
					case 2:
						throw new ApiException("Setting Event Notification Priority failed\n" + e.Message, e);
					default:
						throw new ApiException("Setting Event Notification Priority failed." + e.Message, e);
				}
			}

			if (response != null)
			{
				Hashtable hash = decodeResponse(response);
				// When the reply has a redirect URL, its err must be "0". A reply without a URL is
				// treated as accepted.
				if (hash != null && !"0".Equals(hash[ERROR_PARAMETER]))
				{
					String err = "Could not set the notification priority for event: " + eventType + " to " + eventPriority;
					throw new ApiException(err);
				}
			}
			else
			{
				String err = "Could not set the notification priority for event: " + eventType + " to " + eventPriority;
				throw new ApiException(err);
			}


			// The same two-attempt Commit as the other configuration setters. A second failure
			// disconnects the transport and throws.
			try
			{
				if (Commit() == 0)
				{
					return 0;
				}
			}
			catch (ApiException) { }

			try
			{
				if (Commit() == 0)
				{
					return 0;
				}
			}
			catch (ApiException e)
			{
				transport.Disconnect();
				StringBuilder err = new StringBuilder();
				err.Append("Unable to set the notification priority for event\n");
				err.Append("Commiting of configuration failed\n");
                throw new ApiException(err.ToString(), e);
			}
			return -1;
		}

		public int Logout()
		{
			logger.Info("AutonomousReaderModule:Logout");
			// Throws InvalidOperationException when not logged in. The finally block below clears
			// loggedIn and connected even if the request fails.
			if (!loggedIn)
			{
				throw new InvalidOperationException("not logged in");
			}

			StringBuilder str = new StringBuilder();
			str.Append("GET /loginProxy?oper=logout");
			str.Append("&name=" + transport.GetCommunicationSettings().UserName);
			str.Append("&pswd=" + transport.GetCommunicationSettings().Password);
			str.Append(" HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Info("AutonomousReaderModule:Logout:Command: GET /loginProxy?oper=logout&name=" + transport.GetCommunicationSettings().UserName);
			string response;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Logout failed." + e.Message, e);
			}
            finally
            {
                loggedIn = false;
                connected = false;
            }


			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[ALREADY_LOGGED_IN] = "Couldnt log out from the device.\n Another user already logged in from a different machine";
			
			// False can arise only from LOGIN_TIMEDOUT. That case is logged and returns -1 without
			// logging in again.
			if (ParseResponse(response, "Unable to logout from the device ", null, errors, true))
			{
				logger.Info("Successfully logged off from the device");
				return (0);
			}
			else
			{
				logger.Info("ignoring login failure in log out");
				return (-1);
			}
		}

		public void DisconnectReader()
		{
			logger.Info("AutonomousReaderModule:DisconnectReader");

			// The transport is closed before the dispatcher is stopped. The thread's next query
			// then fails and is logged while it shuts down.
			transport.Disconnect();

			StopReceiveThread();
			connected = false;
		}

		public int RebootReader()
		{
			// err "0" returns 0, and any other err throws "Invalid Command". A redirect URL
			// without an err parameter falls through to -1. A reply with no redirect URL throws.
			logger.Info("AutonomousReaderModule:RebootReader: ");

			string httpRequest = "GET /cgi-bin/consoleProxy?oper=shutdown&confirm=1&choice=1\r\n/ HTTP/1.1"
				+ "\r\nUser-Agent: C#.NET Symbol RFID API"
				+ "\r\nHost: " + transport.GetCommunicationSettings().ReaderIpAddress
				+ "\r\nAccept: text/html"
				+ "\r\nConnection: Keep-alive\r\n\r\n";
			logger.Info("AutonomousReaderModule:RebootReader:Command: " + httpRequest);
			string response = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				switch (e.ErrorCode)
				{
					case 1:
						throw new ApiException("Reboot failed.\n" + e.Message, e);
					case 2:
						throw new ApiException("Reboot failed.\n" + e.Message, e);
					default:
						throw new ApiException("Reboot failed." + e.Message, e);
				}
			}

			logger.Verbose("Response: " + response);
			if (response != null)
			{
				Hashtable hash = decodeResponse(response);
				if (hash != null)
				{
					if (hash[ERROR_PARAMETER] != null)
					{
						string error = (string)hash[ERROR_PARAMETER];
						if (error.Equals("0"))
						{
							return 0;
						}
						else
						{
							logger.Info("Rebooting reader failed");
							throw new ApiException("Invalid Command");
						}
					}
				}
				else
				{
					string err = "Unable to reboot for" + transport;
					throw new ApiException(err);
				}
			}
			else
			{
				string err = "Unable to reboot for " + transport;
				throw new ApiException(err);
			}
			return -1;
		}

		public int UploadFirmware(string filePath, string username, string password)
		{
			// Only err 113 counts as failure. Any other code, a missing err, or a reply without a
			// URL all return 0. The log line leaves out the password.
			string httpRequest =   "GET /cgi-bin/consoleProxy?oper=OSUpdate"
								 + "&server=" + filePath
								 + "&user=" + username
								 + "&pswd=" + password
								 + "\r\n/ HTTP/1.1"
								 + "\r\nUser-Agent: C#.NET Symbol RFID API"
								 + "\r\nHost: " + transport.GetCommunicationSettings().ReaderIpAddress
								 + "\r\nAccept: text/html"
								 + "\r\nConnection: Keep-alive\r\n\r\n";
			logger.Verbose("Command: GET /cgi-bin/consoleProxy?oper=OSUpdate&server=" + filePath + "&user=" + username);
			string response = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				switch (e.ErrorCode)
				{
					case 1:
						throw new ApiException("Upload Firmware failed.\n" + e.Message, e);
					case 2:
						throw new ApiException("Upload Firmware failed.\n" + e.Message, e);
					default:
						throw new ApiException("Upload Firmware failed." + e.Message, e);
				}
			}

			logger.Verbose("Response: " + response);
			if (response != null)
			{
				Hashtable hash = decodeResponse(response);
				if (hash != null && hash[ERROR_PARAMETER] != null)
				{
					string error = (string)hash[ERROR_PARAMETER];
					if (error.Equals("113")) // invalid FTP directory error code
					{
						logger.Info("FTP directory path invalid");
						throw new ApiException("FTP directory path invalid");
					}
					else
					{
						return (0);
					}
				}
				return (0);
			}
			else
			{
				string err = "Unable to upload firmware: " + filePath;
				throw new ApiException(err);
			}
		}

		public int UploadXMLConfiguration(string filePath, string username, string password)
		{
			// err "0" returns 0 and any other err throws. A URL without an err parameter falls
			// through to -1, and a reply without a URL throws.
			string httpRequest =   "GET /cgi-bin/consoleProxy?oper=firmwareLink"
								 + "&link=" + filePath
								 + "&user=" + username
								 + "&pswd=" + password
								 + "\r\n/ HTTP/1.1"
								 + "\r\nUser-Agent: C#.NET Symbol RFID API"
								 + "\r\nHost: " + transport.GetCommunicationSettings().ReaderIpAddress
								 + "\r\nAccept: text/html"
								 + "\r\nConnection: Keep-alive\r\n\r\n";
			logger.Verbose("Command: GET /cgi-bin/consoleProxy?oper=firmwareLink&link=" + filePath + "&user=" + username);
			string response = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				switch (e.ErrorCode)
				{
					case 1:
						throw new ApiException("Upload configuration failed.\n" + e.Message, e);
					case 2:
						throw new ApiException("Upload configuration failed.\n" + e.Message, e);
					default:
						throw new ApiException("Upload configuration failed." + e.Message, e);
				}
			}

			logger.Verbose("Response: " + response);
			if (response != null)
			{
				Hashtable hash = decodeResponse(response);
				if (hash != null)
				{
					if (hash[ERROR_PARAMETER] != null)
					{
						string error = (string)hash[ERROR_PARAMETER];
						if (error.Equals("0"))
						{
							return (0);
						}
						else
						{
							logger.Info("Invalid Reader Configuration Data");
							throw new ApiException("Invalid Reader Configuration Data");
						}
					}
				}
				else
				{
					string err = "Unable to dump Configuration for " + transport;
					throw new ApiException(err);
				}
			}
			else
			{
				string err = "Unable to dump Configuration for " + transport;
				throw new ApiException(err);
			}
			return -1;
		}

		public IList QueryTags()
		{
			// Loads everything from the first '<' as XML and groups the Tag elements by read
			// point. Each read point named in a tag's RPL attribute gets its own TagList, and each
			// tag is added to every one of its lists. Any error while parsing becomes
			// ApiException.
			IList list = new ArrayList();

			string httpRequest = "GET /dataProxy?oper=queryTags&raw=1&ctr=1 HTTP/1.0\n\n";
			string response = null;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting tags from reader failed." + e.Message, e);
			}

			if (response == null)
			{
				return list;
			}

			logger.Verbose("query tags response from device - " + response);

			try
			{
				string[] tmp = response.Split(new char[] { '<' }, 2);
				if (tmp.Length != 2)
				{
					return list;
				}

				XmlDocument doc = new XmlDocument();
				doc.InnerXml = "<" + tmp[1];

				XmlNodeList xnl = doc.GetElementsByTagName("Tag");

				if (xnl.Count != 0)
				{
					Hashtable groups = new Hashtable();
					string[] rpls = null;
					string tagType = null;
                    
					for (int i = 0; i < xnl.Count; i++)
					{
						if (xnl[i].Attributes["RPL"] != null)
						{
							string rpl = xnl[i].Attributes["RPL"].InnerText;
							// The split stops at four parts. Example: "a,b,c,d,e" gives "a", "b",
							// "c" and "d,e".
							rpls = rpl.Split(new char[] { ',' }, 4);
							foreach (string srpl in rpls)
							{
								if (!groups.ContainsKey(srpl))
								{
									TagList taglist = new TagList();
									groups.Add(srpl, taglist);
								}
							}
						}
						if (xnl[i].Attributes["ap"] != null)
						{
							string ap = xnl[i].Attributes["ap"].InnerText;

							int intap = Int32.Parse(ap);

							// The ap attribute chooses the tag type: 0 is Class-0, 1 is Class-1, 2
							// is Gen-2. Other values leave tagType as it was.
							if (intap == 0)
							{
								tagType = "Class-0";
							}
							else if (intap == 1)
							{
								tagType = "Class-1";
							}
							else if (intap == 2)
							{
								tagType = "Gen-2";
							}
						}
						foreach (string readPoint in rpls)
						{
							Tag tag = new Tag();
							tag.TagId = xnl[i].Attributes["raw"].InnerText;
							tag.TagSource = readPoint;
							tag.TagType = tagType;
							if (xnl[i].Attributes["time"] != null)
							{
								tag.Timestamp = getTime(xnl[i].Attributes["time"].InnerText);
							}
							tag.ReadCount += 1;
							((TagList)groups[readPoint]).Add(tag);
						}
					}

					// Hashtable enumeration order is not defined, so the order of the TagLists in
					// the result can differ from the order in the reply.
					foreach (TagList tags in groups.Values)
					{
						list.Add(tags);
					}
				}
			}
			catch (Exception e)
			{
				throw new ApiException("Improper XML received from the reader", e);
			}
			return list;
		}

		/// <returns>boolean indicating if new tags were found</returns>
		public bool QueryEvents()
		{
			// Repeats queryEvents up to ten times and stops early when a reply has no Tag
			// elements. Each Tag with a non-empty raw id and an RPL list updates the cache once
			// per read point through UpdateCache. Returns true if any of these calls created a new
			// cache entry. Any exception is logged and rethrown to the dispatcher.
			bool newTagFound = false;

			for (int maxReads = 10, i = 0; i < maxReads; i++)
			{
				string httpRequest = "GET /dataProxy?oper=queryEvents&raw=1&ctr=1&msec=1 HTTP/1.0\n\n";
				string response = (string)transport.SendCommand(httpRequest);
				if (response == null)
				{
					logger.Error("Invalid response from device - " + response);
					throw new ApiException("Invalid response from device");
				}

				logger.Verbose("QueryEvents Response " + response);

				try
				{
					string[] tmp = response.Split(new char[] { '<' }, 2);
					if (tmp.Length != 2)
					{
						logger.Error("Invalid response from device - " + response);
						throw new ApiException("Invalid response from device");
					}

					XmlDocument doc = new XmlDocument();
					doc.InnerXml = "<" + tmp[1];

					XmlNodeList xnl = doc.GetElementsByTagName("Tag");
					TagEventType eventType = TagEventType.Unknown;
					string[] rpls = null;
					String tagType = null;
					String tagId = null;
					String rplNode = null;
					// A tag without a time attribute takes the time of the latest earlier timed
					// tag in the same reply, or the moment this reply was parsed.
					DateTime? serverTime = DateTime.Now;

					if (xnl != null && xnl.Count != 0)
					{
						for (int j = 0; j < xnl.Count; j++)
						{
							if (xnl[j] != null)
							{

								if (xnl[j].Attributes != null)
								{
									if (xnl[j].Attributes["raw"] != null)
									{
										tagId = xnl[j].Attributes["raw"].InnerText;
										
										if (tagId != null && tagId.Length != 0)
										{
											if (xnl[j].Attributes["event"] != null)
											{
												string xmlEvent = xnl[j].Attributes["event"].InnerText;
												if (xmlEvent == null || xmlEvent.Length == 0)
												{
													// An empty or "0" event attribute means NewTag, "1"
													// TagNotVisible, "2" VisibilityChanged and "3"
													// ThresholdEvent. UpdateCache has no case for
													// ThresholdEvent.
													eventType = TagEventType.NewTag;
												}
												else if (xmlEvent.Equals("0"))
												{
													eventType = TagEventType.NewTag;
												}
												else if (xmlEvent.Equals("1"))
												{
													eventType = TagEventType.TagNotVisible;
												}
												else if (xmlEvent.Equals("2"))
												{
													eventType = TagEventType.VisibilityChanged;
												}
												else if (xmlEvent.Equals("3"))
												{
													eventType = TagEventType.ThresholdEvent;
												}
											}

											DateTime? time = null;
											if (xnl[j].Attributes["time"] != null)
											{
												time = getTime(xnl[j].Attributes["time"].InnerText);
												serverTime = time;
											}
											else
											{
												time = serverTime;
											}

											if (xnl[j].Attributes["ap"] != null)
											{
												string ap = xnl[j].Attributes["ap"].InnerText;

												int intap = Int32.Parse(ap);

												if (intap == 0)
												{
													tagType = "Class-0";
												}
												else if (intap == 1)
												{
													tagType = "Class-1";
												}
												else if (intap == 2)
												{
													tagType = "Gen-2";
												}
											}

											if (xnl[j].Attributes["RPL"] != null)
											{
												rplNode = xnl[j].Attributes["RPL"].InnerText;
											}

											if (rplNode != null)
											{
												// Unlike QueryTags, this split has no limit, so
												// every comma-separated read point gets its own
												// cache key.
												rpls = rplNode.Split(new char[] { ',' });

												foreach (string readPoint in rpls)
												{
													KeyValuePair<string, string> key = new KeyValuePair<string, string>(tagId, readPoint);
													bool newTagAddedToCache = UpdateCache(eventType, time, key, tagType);
													if (newTagAddedToCache == true) 
													{
														newTagFound = newTagAddedToCache;
													}
												}

											}
										}
									}
								}	
							}
						}
					}
					else
					{
						// An empty reply means the reader has no more queued events, so no further
						// query is sent.
						break;
					}
				}
				catch (Exception e)
				{
					logger.Error("Exception while querying events ..." + e);
					throw e;
				}
			}

			return newTagFound;
		}

		public static long HexDecode(string input)
		{
			// Parses hexadecimal digits without a "0x" prefix. Example: "FF" gives 255. Text that
			// is not hexadecimal throws FormatException.
			return Int64.Parse(input, NumberStyles.HexNumber);
		}

		public bool Ping()
		{
			// GetVersion wraps transport failures in ApiException, so an unreachable reader gives
			// false here instead of an exception.
			try
			{
				GetVersion();
				return true;
			}
			catch (ApiException e)
			{
				string str = "Unable to ping (login) to the reader.\n" + e.Message;
				logger.Info(str);
				return false;
			}
		}

		public int PurgeAllTags()
		{
			// Reads the code of the first <Error> element. Only COMMIT_SUCESS_ERRORCODE1 clears
			// the local cache and returns 0. Any other code, no Error element, or no '<' in the
			// reply returns -1.
			string httpRequest = "GET /dataProxy?oper=purgeAllTags&clean=1&events=1 HTTP/1.0\n\n";
			string response = null;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				switch (e.ErrorCode)
				{
					case 1:
						throw new ApiException("Purging reader's tag database failed.\n" + e.Message, e);
					case 2:
						throw new ApiException("Purging reader's tag database failed.\n" + e.Message, e);
					default:
						throw new ApiException("Purging reader's tag database failed." + e.Message, e);
				}
			}

			if (response == null)
			{
				return (-1);
			}

			try
			{
				string[] tmp = response.Split(new char[] { '<' }, 2);
				if (tmp.Length != 2)
				{
					return (-1);
				}
				string tmpResponse = "<" + tmp[1];
				XmlDocument doc = new XmlDocument();
				doc.InnerXml = tmpResponse;

				XmlNodeList xnl = doc.GetElementsByTagName("Error");

				if (xnl.Count != 0)
				{
					int code = Int32.Parse(xnl[0].Attributes["code"].InnerText);
					if (code == COMMIT_SUCESS_ERRORCODE1)
					{
						lock (tagCache)
						{
							tagCache.Clear();
						}
						return (0);
					}
				}
			}
			catch (Exception e)
			{
				throw new ApiException("Error occured while purging tags from Reader's database", e);
			}
			
			return (-1);
		}

		public int EnableReadPoint(string readPointName, bool disable)
		{

            // HTML-based firmware requires Class 
            string readPointClass = null;
            // Looks up the read point's class among the eight ReadPntInfo slots and encodes it
            // like a name. If no slot matches, it falls back to "Area". Empty slots are skipped.
            for (int i = 0; i < 8; i++)
            {
                if (ReadPntInfo.rp[i].name != null)
                {
                    if (readPointName.CompareTo(ReadPntInfo.rp[i].name.ToString()) == 0)
                    {
                        readPointClass = ReadPntInfo.rp[i].clss.Replace(' ', '+');
                        readPointClass = readPointClass.Replace("-", "%2d");
                        break;
                    }
                }
                if (i == 7)
                {
                    readPointClass = "Area";
                }
            }
    
			// The same encoding as ModifyReader, so "Dock 1" is sent as "Dock+1".
			readPointName = readPointName.Replace(' ', '+');
			readPointName = readPointName.Replace("-", "%2d");
			StringBuilder str = new StringBuilder();
			str.Append("GET /cgi-bin/coreProxy?oper=modReadPoint");
			str.Append("&oldname=" + readPointName);
			str.Append("&name=" + readPointName);
			str.Append("&attr=" + readPointClass);

			if (disable)
			{
				str.Append("&disable=1");
			}
			else
			{
				str.Append("&disable=0");
			}

			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response = String.Empty;

			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Getting read point information failed." + e.Message, e);
			}

			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[OPERATION_FAILED_ERRORCODE] = "Operation failed";
			errors[INVALID_NAME] = "Invalid Name.";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			errors[NAME_ALREADY_USED] = "This Name has already been used.";
			errors[READ_POINT_NOT_FOUND] = "Cannot find the specified Read Point.";
			errors[LAST_COMMAND_PENDING] = "Last command is still pending, Try again later.";
			errors[DESCRIPTION_INVALID] = "Description invalid.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			List<int> successCodes = new List<int>();
			// The success list is empty and implicitSuccess is true. Any err code except
			// LOGIN_TIMEDOUT throws, and a reply without an err code succeeds.
			if (ParseResponse(response, "Failed to enable read point", successCodes, errors, true))
			{
				try
				{
					if (Commit() == 0)
					{
						if (disable)
						{
							try
							{
								// Only after a disable is committed, the cached tags of that read
								// point are flagged for deletion. A failure there is logged and
								// does not change the result.
								SetDeleteFlagInTagCacheForReadPoint(readPointName);
							}
							catch (Exception) { logger.Error("Failed to set delete flag for tags for disabled antenna"); }

						}
 
						return 0;
					}
				}
				catch (ApiException) { }

				try
				{
					if (Commit() == 0)
					{
						if (disable)
						{
							try
							{
								SetDeleteFlagInTagCacheForReadPoint(readPointName);
							}
							catch (Exception e) { logger.Error("Failed to set delete flag for tags for disabled antenna", e); }
						}
						return 0;
					}
				}
				catch (ApiException e)
				{
					transport.Disconnect();
					StringBuilder err = new StringBuilder();
					err.Append("Unable to enable.disable the read point\n");
					err.Append("Commiting of configuration failed\n");
                    throw new ApiException(err.ToString(), e);
				}

			}
			else
			{
				Login();
				return EnableReadPoint(readPointName, disable);
			}
			return -1;
		}

		public int SetHostNotificationLink(string link)
		{
			// The link is sent unencoded, and the Host header uses the local address from the
			// communication settings.
			string httpRequest = "GET /cgi-bin/consoleProxy?oper=setHostLink"
				+ "&link=" + link
				+ " \r\nHTTP/1.1"
				+ "\r\nUser-Agent: C#.NET Symbol RFID API"
				+ "\r\nHost: " + transport.GetCommunicationSettings().LocalIpAddress
				+ "\r\nAccept: text/html"
				+ "\r\nConnection: Keep-alive\r\n\r\n";
			logger.Verbose("Command: " + httpRequest);
			string response;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Setting host notification link failed." + e.Message, e);
			}
			logger.Verbose("Response: " + response);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[INVALID_LINK_ERRORCODE] = "Invalid host notification link";
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);
			successCodes.Add(LINK_NOT_CHANGED);
			// LINK_NOT_CHANGED also counts as success, so setting the same link again succeeds.
			// The link is stored for GetHostNotificationLink only after success.
			if (ParseResponse(response, "Unable to set the Host Notification link", successCodes, errors, false))
			{
				hostNotificationLink = link;
				return 0;
			}
			else
			{
				Login();
				return SetHostNotificationLink(link);
			}
		}

		public string GetHostNotificationLink()
		{
			return hostNotificationLink;
		}

		public int cpswd(string newPswd)
		{
			// Sends the stored old password and the new one twice, as the confirmation field. Only
			// COMMIT_SUCESS_ERRORCODE1 counts as success. The password in the communication
			// settings is not changed here.
			StringBuilder str = new StringBuilder();
			str.Append("GET /coreProxy?oper=cpswd");
			str.Append("&user=" + transport.GetCommunicationSettings().UserName);
			str.Append("&oldPswd=" + transport.GetCommunicationSettings().Password);
			str.Append("&newPswd1=" + newPswd);
			str.Append("&newPswd2=" + newPswd);
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: GET /coreProxy?oper=cpswd&user=" + transport.GetCommunicationSettings().UserName);
			string response;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Error while setting 'enable device' on the reader." + e.Message, e);
			}
			List<int> successCodes = new List<int>();
			successCodes.Add(COMMIT_SUCESS_ERRORCODE1);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[DB_OPEN_FAILED] = "DB open failed.";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			errors[PASSWORD_CONFIRM_FAILED] = "Failed to confirm the new Password.";
			errors[SAME_PASSWORD] = "The new Password is the same as the old one.";
			errors[INCORRECT_USERNAME] = "The User Name is not correct.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			errors[NOT_ENOUGH_PRIVILEGES] = "User does not have enough privilege for this action.";
			if (ParseResponse(response, "Failed to modify password ", successCodes, errors, false))
			{
				return 0;
			}
			else
			{
				Login();
				return cpswd(newPswd);
			}
		}

		public int EnableDevice()
		{
			// The reader is named by the cached readerName, so ConnectReader must have filled it
			// first. An empty name fails on the device side.
			StringBuilder str = new StringBuilder();
			str.Append("GET /coreProxy?oper=enableDevice");
			str.Append("&rsname=&dev=reader");
			str.Append("&name=" + readerName);
			str.Append("  HTTP/1.0\n\n");
			string httpRequest = str.ToString();
			logger.Verbose("Command: " + httpRequest);
			string response;
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Error while setting 'enable device' on the reader." + e.Message, e);
			}
			List<int> successCodes = new List<int>();
			successCodes.Add(SUCCESS_ERRORCODE);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[INVALID_NAME] = "Invalid Name.";
			errors[CANNOT_FIND_READER] = "Cannot find the specified Reader.";
			errors[MISSING_ARGUMENT] = "Missing argument for the command.";
			errors[SELECT_DEVICE] = "You must select a device";
			errors[READ_POINT_NOT_FOUND] = "Cannot find the specified Read Point.";
			errors[READER_NOT_FOUND] = "Cannot find the specified Reader Port.";
			errors[VIEW_ONLY] = "View only user can not make configuration change.";
			if (ParseResponse(response, "Failed to enable device ", successCodes, errors, true))
			{
				return 0;
			}
			else
			{
				Login();
				return EnableDevice();
			}
		}

		public int EnablePolling()
		{
			// Switches polling on and commits. Only after a successful Commit is the dispatcher
			// thread started, so that tags are cached and reported from then on.
			string response;
			string httpRequest = "GET /coreProxy?oper=startPolling&onOff=1 HTTP/1.0\n\n";
			logger.Verbose("Command: " + httpRequest);
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Error while setting 'enable polling' on the reader." + e.Message, e);
			}
			List<int> successCodes = new List<int>();
			successCodes.Add(ENABLE_POLLING_SUCCESS_CODE);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[VIEW_ONLY] = "View only user can not make configuration change";
			errors[POLLING_STATE_ERROR] = "Polling state set - but unable to start/stop polling.";
			errors[REGION_NOT_SPECIFIED] = "Polling state set - but Region not completely specified.";
			errors[READER_IS_DISABLED] = "Polling state set - but reader is disabled.";
			if (ParseResponse(response, "Failed to enable polling ", successCodes, errors, false))
			{
				try
				{
					if (Commit() == 0)
					{
						StartReceiveThread();
						return 0;
					}
				}
				catch (ApiException) { }

				try
				{
					if (Commit() == 0)
					{
						StartReceiveThread();
						return 0;
					}
				}
				catch (ApiException e)
				{
					transport.Disconnect();
					StringBuilder err = new StringBuilder();
					err.Append("Unable to enable polling\n");
					err.Append("Commiting of configuration failed\n");
					throw new ApiException(err.ToString(), e);
				}
			}
			else
			{
				Login();
				return EnablePolling();
			}
			return -1;
		}

		public int DisablePolling()
		{
			// Switches polling off, commits, and then stops the dispatcher, which also clears the
			// tag cache.
			string httpRequest = "GET /coreProxy?oper=startPolling&onOff=0 HTTP/1.0\n\n";
			string response = String.Empty;
			logger.Verbose("Command: " + httpRequest);
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Error while setting 'disable polling' on the reader.\n" + e.Message, e);
			}
			List<int> successCodes = new List<int>();
			successCodes.Add(DISABLE_POLLING_SUCCESS_CODE);
			Dictionary<int, String> errors = new Dictionary<int, String>();
			errors[VIEW_ONLY] = "View only user can not make configuration change";
			errors[POLLING_STATE_ERROR] = "Polling state set - but unable to start/stop polling.";
			errors[REGION_NOT_SPECIFIED] = "Polling state set - but Region not completely specified.";
			errors[READER_IS_DISABLED] = "Polling state set - but reader is disabled.";
			if (ParseResponse(response, "Failed to enable polling ", successCodes, errors, false))
			{
				try
				{
					if (Commit() == 0)
					{
						StopReceiveThread();
						return 0;
					}
				}
				catch (ApiException) { }

				try
				{
					if (Commit() == 0)
					{
						StopReceiveThread();
						return 0;
					}
				}
				catch (ApiException e)
				{
					transport.Disconnect();
					StringBuilder err = new StringBuilder();
					err.Append("Unable to enable polling\n");
					err.Append("Commiting of configuration failed\n");
					throw new ApiException(err.ToString(), e);
				}
			}
			else
			{
				Login();
				return DisablePolling();
			}
			return -1;
		}

		public int Commit()
		{
			// Sends saveConfigFile. NO_CHANGES_TO_COMMIT, both COMMIT_SUCESS codes and 0 all count
			// as success, and any other code throws. A reply with no err code throws too, because
			// implicitSuccess is false.
			string response;
			string httpRequest = "GET /consoleProxy?oper=saveConfigFile HTTP/1.0\n\n";
			try
			{
				response = (string)transport.SendCommand(httpRequest);
			}
			catch (XRTransportException e)
			{
				throw new ApiException("Error while committing reader configuration." + e.Message, e);
			}
			List<int> successCodes = new List<int>();
			successCodes.Add(NO_CHANGES_TO_COMMIT);
			successCodes.Add(COMMIT_SUCESS_ERRORCODE1);
			successCodes.Add(COMMIT_SUCESS_ERRORCODE2);
			successCodes.Add(SUCCESS_ERRORCODE);
			if (ParseResponse(response, "Unable to commit configuration", successCodes, null, false))
			{
				return 0;
			}
			else
			{
				Login();
				return Commit();
			}
		}

		public void notify()
		{
			// The event stays set until the dispatcher resets it, so several calls before it wakes
			// lead to only one query pass.
			fetchTagsEvent.Set();
		}

		public string CreateNotificationLink(string ipAddress, int port)
		{
			string link = "http://" + ipAddress + ":" + port + "/";
			return link;
		}

        public int ReadModeOper(int Oper, ReadMode State, out ReadMode Mode)
        {
            // Oper 1 turns polling on for AUTONOMOUS or off for ONDEMAND, then saves the
            // configuration; Mode becomes State only if both steps succeed. Oper 2 reads
            // AdvReaderConfig.xml and reports AUTONOMOUS when DeviceNetwork has poll='true'. Any
            // other Oper returns 0 with Mode ONDEMAND. Unlike EnablePolling, this method neither
            // starts nor stops the dispatcher thread.
            int responsestatus = 0;
            string httpRequest = "GET /consoleProxy?oper=saveConfigFile HTTP/1.0\n\n";
            string response;
           
            Mode = ReadMode.ONDEMAND;
            int errorcode = DISABLE_POLLING_SUCCESS_CODE;

            try
            {
                switch (Oper)
                {
                    case 1:
                        if (State == ReadMode.AUTONOMOUS)
                        {
                            errorcode = ENABLE_POLLING_SUCCESS_CODE;
                            httpRequest = "GET /coreProxy?oper=startPolling&onOff=1 HTTP/1.0\n\n";
                        }
                        else if (State == ReadMode.ONDEMAND)
                        {
                            errorcode = DISABLE_POLLING_SUCCESS_CODE;
                            httpRequest = "GET /coreProxy?oper=startPolling&onOff=0 HTTP/1.0\n\n";
                        }
                        response = (string)transport.SendCommand(httpRequest);
                        responsestatus = GetResponseStatus(response, errorcode, 0);

                        if (responsestatus == 1)
                        {
                            httpRequest = "GET /consoleProxy?oper=saveConfigFile HTTP/1.0\n\n";
                            response = (string)transport.SendCommand(httpRequest);
                            // For the save step, only COMMIT_SUCESS_ERRORCODE2 or
                            // NO_CHANGES_TO_COMMIT counts as success.
                            responsestatus = GetResponseStatus(response, COMMIT_SUCESS_ERRORCODE2, NO_CHANGES_TO_COMMIT);

                            if (responsestatus == 1)
                            {
                                Mode = State;
                            }
                        }
                        break;

                    case 2:
                        httpRequest = "GET /AdvReaderConfig.xml HTTP/1.0\n\n";
                        response = (string)transport.SendCommand(httpRequest);

                        int j = response.IndexOf("<DeviceNetwork poll='true'");

                        if (j > 0)
                        {
                            Mode = ReadMode.AUTONOMOUS;
                        }
                        // Oper 2 always reports status 1 once the page is fetched. Mode stays
                        // ONDEMAND unless the poll marker is found after the start of the reply.
                        responsestatus = 1;
                        break;
                }
            }
            catch (System.Exception e)
            {
                throw new ApiException("Modifying ReaderMode" + e.Message, e);
            }
            return responsestatus;
        }

        public int GetResponseStatus(string response, int code, int code1)
        {
            // Returns 1 when the reply carries one of the given codes. A code1 of 0 or less is
            // ignored. A LOGIN_TIMEDOUT reply returns 0, and any other code throws through
            // ParseResponse.
            List<int> successCodes = new List<int>();
            successCodes.Add(code);

            if (code1 > 0)
                successCodes.Add(code1);

            if (ParseResponse(response, "Advanced Reader", successCodes, null, false))
                return 1;
            return 0;
        }

		/// <summary>
		/// AddReadPointClass sends these values as integers in the motion parameter.
		/// </summary>
		private enum MotionSensorType
		{
			NO_MOTION = 0,
			MOTION_RIGHT = 1,
			MOTION_LEFT = 2,
			MOTION_BOTH = 3
		}

		/// <summary>
		/// AddReadPointClass sends the integer value as the type parameter, so the gaps between the
		/// numbers are kept exactly as written.
		/// </summary>
		private enum ReadPointType
		{
			AREA = 1,
			COMBINED1 = 2,
			COMBINED2 = 11,
			COMBINED3 = 13,
			COMBINED4 = 14
		}

		/// <summary>
		/// AddReadPointClass sends the integer value as the scan parameter.
		/// </summary>
		private enum ScanType
		{
			Polled = 0,
			OnDemand = 1,
			Periodic_Every_5_mins = 2,
			Periodic_Every_10_mins = 3,
			Periodic_Every_30_mins = 4,
			Periodic_Every_hour = 5,
			Periodic_Every_2_hours = 6,
			Periodic_Every_8_hours = 7,
			Periodic_Every_12_hours = 8,
			Periodic_Every_day = 9,
			Periodic_Every_7_days = 10,
			Periodic_Every_14_days = 11
		}
    }
}
