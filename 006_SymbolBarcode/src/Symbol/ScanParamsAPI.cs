using System;
using Symbol;
using Symbol.Attributes;

namespace Symbol
{
	namespace Barcode
	{
		///<summary> 
		/// The ScanParamsAPI class is used to control and interact with underlying scanning 
		/// related properties of the Reader class. This class should not be directly
		/// instantiated by an application -- instead a Reader class instance should be
		/// created and this class accessed via that Reader instance's Parameters property.
		///</summary>
		public class ScanParamsAPI :  API
		{
			/// <summary>
			/// Numeric values select the slot in GetFeedbackValue and SetFeedbackValue, not a
			/// position in the native structure. The names map to the field prefixes as follows:
			/// SUCCESS to Decode, START to Start, PROCEED to Intermed, FAIL to Fatal, PROBLEM to
			/// Nonfatal and PROGRESS to Activity.
			/// </summary>
			internal enum FEEDBACKTYPE
			{
				SUCCESS = 0,
				START = 1,
				PROCEED = 2,
				FAIL = 3,
				PROBLEM = 4,
				PROGRESS = 5
			};

			#region Internal Variables

			/// <summary>
			/// Reader that owns these settings. Simulation checks, the clone source and the native
			/// get and set calls all go through it.
			/// </summary>
			internal Reader				m_clsReader;
			/// <summary>
			/// Working copy of the driver's scan parameters. Every property in this class and in
			/// the nested feedback classes reads and writes this one field through m_Parent.
			/// </summary>
			internal SCAN_PARAMS		m_ScanParams;
			/// <summary>
			/// Set by any property setter or by Restore, and cleared only by SetParameters. While
			/// it is false, SetParameters sends nothing to the driver.
			/// </summary>
			internal bool				m_bModified;
			/// <summary>
			/// Created once per instance in InitializeScanParamsAPI and bound to this instance, so
			/// feedback edits land in this object's m_ScanParams.
			/// </summary>
			internal FeedbackListPropertyInfo	m_FeedbackList;

			#endregion

			#region Constructor/Destructor

			/// <summary>
			/// Underlying constructor for ScanParamsAPI class.
			/// </summary>
			/// <param name="r"></param>
			public ScanParamsAPI(Reader r)
			{
				// Initialize the internal variables
				InitializeScanParamsAPI(r);

				// Get the current scan parameters from OS level
				GetScanParams();
			}


			/// <summary>
			/// This is the cloning constructor for ScanParamsAPI class.
			/// </summary>
			/// <param name="r"></param>
			/// <param name="bClone"></param>
			internal ScanParamsAPI(Reader r, bool bClone)
			{
				// Initialize the internal variables
				InitializeScanParamsAPI(r);

				// A clone takes its settings from the reader's current Parameters instance rather
				// than from the driver. This is the copy that Save hands back later for Restore.
				if(bClone)
					m_ScanParams = r.m_clsParameters.m_ScanParams;
				else // Get the current scan parameters from OS level
					GetScanParams();
			}

			
			/// <summary>
			/// Initialces the contents of a ScanParamsAPI class after it has been constructed.
			/// </summary>
			/// <param name="clsReader"></param>
			internal void					InitializeScanParamsAPI(Reader clsReader)
			{
				// Must be assigned before GetScanParams runs, because that method reads
				// m_clsReader.Info.
				m_clsReader = clsReader;
				// Default structure so the fields are defined even when simulating, where
				// GetScanParams leaves them as they are.
				m_ScanParams = new SCAN_PARAMS();
				// Built after m_clsReader is set, and bound to this instance so its feedback
				// objects edit this object's m_ScanParams.
				m_FeedbackList = new FeedbackListPropertyInfo(this);
			}

			#endregion
			
			#region Clone

			/// <summary>
			/// The copy is built from m_clsReader's Parameters instance, not from this object. The
			/// two match only when this object is that instance.
			/// </summary>
			internal object					Clone()
			{
				return new ScanParamsAPI(m_clsReader, true);
			}
			
			#endregion

			#region Text

			/// <summary>
			/// Underlying override property for Text associated with this API class.
			/// </summary>
			public override string Text { get { return "Parameters"; } }

			#endregion

			#region Save and Restore

			/// <summary>
			/// Underlying override method for saving this API class.
			/// </summary>
			/// <param name="bRecurseIntoSubClasses"></param>
			/// <returns></returns>
			protected override object		Save(bool bRecurseIntoSubClasses)
			{
				// The saved state is a separate ScanParamsAPI built by Clone. Restore reads
				// m_ScanParams back from it.
				return Clone();
			}


			/// <summary>
			/// Underlying override method for restoring this API class.
			/// </summary>
			/// <param name="SaveInfo"></param>
			protected override void			Restore(object SaveInfo)
			{
				// A null SaveInfo leaves the settings and the modified flag untouched.
				if(SaveInfo != null)
				{
					// An object of another type makes the cast throw, and the catch discards it.
					// The current settings stay as they were and the flag is not set.
					try
					{
						m_ScanParams = ((ScanParamsAPI)SaveInfo).m_ScanParams;
						// Marks the restored values as pending so the next SetParameters writes
						// them to the driver.
						m_bModified = true;
					}
					catch{}
				}
			}

			#endregion

			#region CodeIdType Property

			/// <summary>
			/// This property allows the user to determine whether any code Identifier shall
			/// be prepended to the actual barcode data reported, and if so, which type should be used.
			/// </summary>
			[PropertyName("Code ID Type")]
			[PropertyType(typeof(CodeIdTypes), "CodeIdTypes")]
			[PropertyValue("None",CodeIdTypes.None)]
			[PropertyValue("AIM",CodeIdTypes.AIM)]
			[PropertyValue("Symbol",CodeIdTypes.Symbol)]
			[HelpText("Allows selection of the type of code id prefix to be reported.")]
			public CodeIdTypes			CodeIdType
			{
				// Read through int so the unsigned native field maps onto the enum's underlying
				// values.
				get{return ((CodeIdTypes)((int)m_ScanParams.dwCodeIdType));}
				// Goes through int before uint, so a negative enum value wraps to a large unsigned
				// number.
				set{m_ScanParams.dwCodeIdType = (uint)((int)value); SetModifiedFlag();}
			}
			#endregion

			#region ScanType Property

			/// <summary>
			/// This property allows the user to determine how the scanner shall perform
			/// a scan when the scan action is called. The Background, Foreground, and
			/// Monitor options allow for continuous scanning. Monitor instructs the
			/// scanner to scan repeatedly while a single Scan action provides guidance
			/// to the operator that scanning should continue as long as the trigger is depressed.
			/// </summary>
			[PropertyName("Scan Type")]
			[PropertyType(typeof(ScanTypes), "ScanTypes")]
			[PropertyValue("Foreground",ScanTypes.Foreground)]
			[PropertyValue("Background",ScanTypes.Background)]
			[PropertyValue("Monitor",ScanTypes.Monitor)]
			[HelpText("Allows selection of the type scan to use.")]
			public ScanTypes ScanType
			{
				get{return ((ScanTypes)((int)m_ScanParams.dwScanType));}
				set{m_ScanParams.dwScanType = (uint)((int)value);SetModifiedFlag();}
			}

			#endregion

			#region Feedback Flags Properties

			/// <summary>
			/// This property allows the user to specify whether feedback shall be provided
			/// at this ISymbolDevice via LED and beep.
			/// </summary>
			[PropertyName("Local Feedback")]
			[PropertyType(typeof(DisabledEnabled), "DisabledEnabled")]
			[PropertyValue("Disabled",DisabledEnabled.Disabled)]
			[PropertyValue("Enabled",DisabledEnabled.Enabled)]
			[HelpText("Allows selection of whether feedback will be produced locally (e.g. at the Reader).")]
			public DisabledEnabled		LocalFeedback
			{
				get
				{
					// Any nonzero native value counts as Enabled, so other FEEDBACKTYPES values
					// written through FeedbackType also read back as Enabled.
					if(m_ScanParams.dwFeedbackType == 0)
						return DisabledEnabled.Disabled;

					return DisabledEnabled.Enabled;
				}
				set
				{
					// Stores the enum's numeric value directly. This is the same field that
					// FeedbackType exposes.
					m_ScanParams.dwFeedbackType = (UInt32)value;
					SetModifiedFlag();
				}
			}


			/// <summary>
			/// Gets the list of feedback settings for the various scan events.
			/// </summary>
			[PropertyName("Feedback")]
			[PropertyClass(typeof(FeedbackListPropertyInfo), "FeedbackListPropertyInfo")]
			public FeedbackListPropertyInfo	Feedback
			{
				// Always the same list object, bound to this instance's m_ScanParams.
				get{return m_FeedbackList;}
			}

			/// <summary>
			/// This property allows the user to specify whether feedback shall be provided
			/// at this ISymbolDevice via LED and beep.
			/// </summary>
			public FEEDBACKTYPES		FeedbackType
			{
				// Shares dwFeedbackType with LocalFeedback, so a change through either property is
				// visible in the other.
				get{return ((FEEDBACKTYPES)((int)m_ScanParams.dwFeedbackType));}
				set{m_ScanParams.dwFeedbackType = (uint)((int)value);SetModifiedFlag();}
			}
			#endregion
			
			#region SetModifiedFlag

			/// <summary>
			/// Used internally to indicate that one of the ISymbolDevice properties has been modified
			/// by the user of this API.
			/// </summary>
			internal void					SetModifiedFlag()
			{
				// Only raises the flag. Values reach the driver only when SetParameters runs.
				m_bModified = true;
			}
			#endregion

			#region GetScanParams

			/// <summary>
			/// Used internally to retrieve the ISymbolDevice scan parameters from the OS.
			/// </summary>

			internal void					GetScanParams()
			{
				// Skip if we are simulating an ISymbolDevice
				if(!m_clsReader.Info.IsSimulating)
				{
					// Initialize the m_ScanParams structure
					m_ScanParams = new SCAN_PARAMS();
					// The size is set before the native call so the driver can tell how much
					// structure it was handed. Allocated and Used are both the marshalled size of
					// SCAN_PARAMS.
					m_ScanParams.StructInfo.Allocated = System.Runtime.InteropServices.Marshal.SizeOf(m_ScanParams);
					// Used equal to Allocated marks the whole structure as in use.
					m_ScanParams.StructInfo.Used = System.Runtime.InteropServices.Marshal.SizeOf(m_ScanParams);
					// Use the get parameters barcode class to set up the params
					m_clsReader.m_clsPInvokes.GetScanParameters(ref m_ScanParams);
					
				}

			}

			#endregion

			#region SetParamaters

			/// <summary>
			/// Used internally to set the ISymbolDevice parameters in the OS and cause a 
			/// re-initialization of the underlying decoders.
			/// </summary>
			internal void					SetParameters()
			{
				// If modified then make the call.
				if(m_bModified)
				{
					// Call API if not simulating a ISymbolDevice.
					if(!m_clsReader.Info.IsSimulating)
					{
						// Use the set parameters barcode class to apply the params
						m_clsReader.m_clsPInvokes.SetScanParameters(m_ScanParams);
					}
					// Reset the flag
					m_bModified = false;
				}

			}
			#endregion

		
			#region FeedbackListPropertyInfo
			/// <summary>
			/// The FeedbackListPropertyInfo class is used internally to provide a named list of various Feedback APIs.
			/// </summary>
			public class FeedbackListPropertyInfo : API	
			{

				#region Variable
				/// <summary>
				/// Every property of the six feedback objects reads and writes through this
				/// parent's m_ScanParams.
				/// </summary>
				internal ScanParamsAPI m_Parent;
				internal FeedbackPropertyInfo m_DecodeStartFeedback;
				internal FeedbackPropertyInfo m_DecodeSuccessFeedback;
				internal FeedbackPropertyInfo m_DecodeProblemFeedback;
				internal FeedbackPropertyInfo m_DecodeProceedFeedback;
				internal FeedbackPropertyInfo m_DecodeProgressFeedback;
				internal FeedbackPropertyInfo m_DecodeFailFeedback;
				#endregion

				/// <summary>
				/// The six feedback objects share one parent, so changes made through any of them
				/// land in one structure.
				/// </summary>
				public FeedbackListPropertyInfo(ScanParamsAPI parent) {m_Parent = parent;InitializeFeedbackListPropertyInfo(parent);}
				/// <summary>
				/// The parent is swapped for a clone, so the copied list no longer follows later
				/// edits to the live settings.
				/// </summary>
				internal FeedbackListPropertyInfo(ScanParamsAPI parent, bool bClone) {if(bClone){m_Parent = (ScanParamsAPI)parent.Clone();}InitializeFeedbackListPropertyInfo(m_Parent);}

				/// <summary>
				/// Each feedback object is tied to one FEEDBACKTYPE. The property names here, such
				/// as Success and Fail, select which native field group it edits.
				/// </summary>
				internal void InitializeFeedbackListPropertyInfo(ScanParamsAPI parent)
				{
					m_DecodeStartFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.START);
					m_DecodeSuccessFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.SUCCESS);
					m_DecodeProblemFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.PROBLEM);
					m_DecodeProceedFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.PROCEED);
					m_DecodeProgressFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.PROGRESS);
					m_DecodeFailFeedback = new FeedbackPropertyInfo(parent,ScanParamsAPI.FEEDBACKTYPE.FAIL);
				}
		

				/// <summary>
				/// Underlying override property for Text associated with this API class.
				/// </summary>
				public override string Text { get { return "Feedback"; } }

				#region Start, Proceed, Success, Problem, Fail, Progress Properties
				/// <summary>
				/// Gets the parameters for Success feedback
				/// </summary>
				[PropertyName("Success")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Success
				{
					get{return m_DecodeSuccessFeedback;}
				}

				/// <summary>
				/// Gets the parameters for Start feedback
				/// </summary>
				[PropertyName("Start")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Start
				{
					get{return m_DecodeStartFeedback;}
				}

				/// <summary>
				/// Gets the parameters for Proceed feedback
				/// </summary>
				[PropertyName("Proceed")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Proceed
				{
					get{return m_DecodeProceedFeedback;}
				}

				/// <summary>
				/// Gets the parameters for Fail feedback
				/// </summary>
				[PropertyName("Fail")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Fail
				{
					get{return m_DecodeFailFeedback;}
				}

				/// <summary>
				/// Gets the parameters for Problem feedback
				/// </summary>
				[PropertyName("Problem")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Problem
				{
					get{return m_DecodeProblemFeedback;}
				}

				/// <summary>
				/// Gets the parameters for any progress feedback
				/// </summary>
				[PropertyName("Progress")]
				[PropertyClass(typeof(FeedbackPropertyInfo), "Feedback")]
				public FeedbackPropertyInfo Progress
				{
					get{return m_DecodeProgressFeedback;}
				}
				# endregion

				#region Save and Restore

				/// <summary>
				/// Underlying override method for saving this FeedbackListPropertyInfo class.
				/// </summary>
				/// <param name="bRecurseIntoSubClasses"></param>
				/// <returns></returns>
				protected override object Save(bool bRecurseIntoSubClasses)
				{
					// The snapshot is a FeedbackListPropertyInfo built on a cloned parent, so it
					// keeps the values as they stood at save time.
					return Clone();
				}


				/// <summary>
				/// Underlying override method for restoring this FeedbackListPropertyInfo class.
				/// </summary>
				/// <param name="SaveInfo"></param>
				protected override void	Restore(object SaveInfo)
				{
					// A null SaveInfo leaves everything as it is.
					if(SaveInfo != null)
					{
						// Values are copied through the property setters, so each one marks the
						// parent modified and applies the negative-value check. If an exception
						// occurs partway, the groups already copied stay applied and the rest are
						// skipped.
						try
						{
							// Restore the Start properties
							m_DecodeStartFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.BeepFrequency;
							m_DecodeStartFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.BeepTime;
							m_DecodeStartFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.LedTime;
							m_DecodeStartFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeStartFeedback.WaveFile;

							// Restore the Success properties
							m_DecodeSuccessFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.BeepFrequency;
							m_DecodeSuccessFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.BeepTime;
							m_DecodeSuccessFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.LedTime;
							m_DecodeSuccessFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeSuccessFeedback.WaveFile;

							// Restore the Problem properties
							m_DecodeProblemFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.BeepFrequency;
							m_DecodeProblemFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.BeepTime;
							m_DecodeProblemFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.LedTime;
							m_DecodeProblemFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProblemFeedback.WaveFile;

							// Restore the Proceed properties
							m_DecodeProceedFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.BeepFrequency;
							m_DecodeProceedFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.BeepTime;
							m_DecodeProceedFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.LedTime;
							m_DecodeProceedFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProceedFeedback.WaveFile;

							// Restore the Progress properties
							m_DecodeProgressFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.BeepFrequency;
							m_DecodeProgressFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.BeepTime;
							m_DecodeProgressFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.LedTime;
							m_DecodeProgressFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeProgressFeedback.WaveFile;

							// Restore the Fail properties
							m_DecodeFailFeedback.BeepFrequency = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.BeepFrequency;
							m_DecodeFailFeedback.BeepTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.BeepTime;
							m_DecodeFailFeedback.LedTime = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.LedTime;
							m_DecodeFailFeedback.WaveFile = ((FeedbackListPropertyInfo)SaveInfo).m_DecodeFailFeedback.WaveFile;

						}
						catch{}
					}
				}
				#endregion

				#region Clone

				internal object					Clone()
				{
					// Passing true makes the copy work on a cloned parent instead of the live one.
					return new FeedbackListPropertyInfo(m_Parent, true);
				}
				#endregion
			}
			#endregion
		
		
			#region FeedbackPropertyInfo
			/// <summary>
			/// The FeedbackPropertyInfo class is used internally to provide the settings of a single feedback type.
			/// </summary>
			public class FeedbackPropertyInfo : API	
			{

				#region Variable
				/// <summary>
				/// The values shown by this object live in this parent's m_ScanParams, not in this
				/// object.
				/// </summary>
				internal ScanParamsAPI m_Parent;
				/// <summary>
				/// Selects the field group that GetFeedbackValue and SetFeedbackValue address.
				/// </summary>
				internal ScanParamsAPI.FEEDBACKTYPE m_FeedBackType;
				#endregion
			
				/// <summary>
				/// Edits go straight to the given parent's structure.
				/// </summary>
				internal FeedbackPropertyInfo(ScanParamsAPI parent,
					ScanParamsAPI.FEEDBACKTYPE feedbackType) {m_Parent = parent; m_FeedBackType = feedbackType;}
				/// <summary>
				/// With bClone set, the parent becomes a clone, so this object holds a frozen copy
				/// of the values.
				/// </summary>
				internal FeedbackPropertyInfo(ScanParamsAPI parent, ScanParamsAPI.FEEDBACKTYPE feedbackType, 
					bool bClone) {m_FeedBackType = feedbackType; if(bClone){m_Parent = (ScanParamsAPI)parent.Clone();}}

		
				/// <summary>
				/// Underlying override property for Text associated with this API class.
				/// </summary>
				public override string Text { get { return "Feedback"; } }
				#region Save and Restore

				/// <summary>
				/// Underlying override method for saving this FeedbackPropertyInfo class.
				/// </summary>
				/// <param name="bRecurseIntoSubClasses"></param>
				/// <returns></returns>
				protected override object Save(bool bRecurseIntoSubClasses)
				{
					// The snapshot reads its values from its own cloned parent.
					return Clone();
				}


				/// <summary>
				/// Underlying override method for restoring this FeedbackPropertyInfo class.
				/// </summary>
				/// <param name="SaveInfo"></param>
				protected override void	Restore(object SaveInfo)
				{
					// A null SaveInfo leaves everything as it is.
					if(SaveInfo != null)
					{
						try
						{
							// The type is copied first so that the following setters write into
							// the saved object's field group.
							m_FeedBackType = ((FeedbackPropertyInfo)SaveInfo).m_FeedBackType;
							// Each setter marks the parent modified and rejects negative values.
							BeepFrequency = ((FeedbackPropertyInfo)SaveInfo).BeepFrequency;
							BeepTime = ((FeedbackPropertyInfo)SaveInfo).BeepTime;
							LedTime = ((FeedbackPropertyInfo)SaveInfo).LedTime;
							WaveFile = ((FeedbackPropertyInfo)SaveInfo).WaveFile;
						}
						catch{}
					}
				}
				#endregion

				#region Clone

				internal object	Clone()
				{
					return new FeedbackPropertyInfo(m_Parent, m_FeedBackType, true);
				}
				#endregion

				#region Beep Frequency property

				/// <summary>
				/// This property allows for modification of the BeepFrequency
				/// associated with the currently selected feedback type.
				/// </summary>
				[PropertyName("Beep Frequency")]
				[PropertyType(typeof(Int32), "int")]
				[PropertyRange(2500, 3500, 10)]
				public Int32 BeepFrequency
				{
					// The native field is an unsigned value. Converting it to Int32 throws an
					// overflow exception above int.MaxValue, for example 3000000000. An unknown
					// slot gives null, which converts to 0.
					get { return Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "BeepFrequency")); }
					set 
					{
						// Only negatives are rejected here. The 2500 to 3500 range in the
						// attribute is not checked by this setter, so a value of 100 is stored as
						// is.
						if(value < 0)
							throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

						// The value is non-negative at this point, so the conversion to UInt32
						// inside the call cannot fail.
						SetFeedbackValue(m_FeedBackType, "BeepFrequency", value);
						// Marks the change as pending so the next SetParameters applies it.
						m_Parent.SetModifiedFlag(); 
					}
				}
				#endregion
			
				#region Beep Time property
			
				/// <summary>
				/// This property allows for modification of the BeepTime
				/// associated with the currently selected feedback type.
				/// </summary>
				[PropertyName("Beep Time")]
				[PropertyType(typeof(Int32), "int")]
				[PropertyRange(0, 2000, 100)]
				public Int32 BeepTime
				{
					// The same unsigned-to-Int32 conversion as BeepFrequency, so a stored value
					// above int.MaxValue throws.
					get { return Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "BeepTime")); }
					set 
					{
						// Only negatives are rejected. The 0 to 2000 attribute range is not
						// enforced here.
						if(value < 0)
							throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

						SetFeedbackValue(m_FeedBackType, "BeepTime", value);
						m_Parent.SetModifiedFlag(); 
					}
				}

				#endregion
			
				#region LED Time

				/// <summary>
				/// This property allows for modification of the LedTime
				/// associated with the currently selected feedback type.
				/// </summary>
				[PropertyName("Led Time")]
				[PropertyType(typeof(UInt32), "uint")]
				[PropertyRange(0, 5000, 500)]
				public Int32 LedTime
				{
					// The attribute declares UInt32 while the property is Int32. The native value
					// goes through the same Int32 conversion as the other times.
					get { return Convert.ToInt32(GetFeedbackValue(m_FeedBackType, "LedTime")); }
					set 
					{
						// Only negatives are rejected. The 0 to 5000 attribute range is not
						// enforced here.
						if(value < 0)
							throw new Symbol.Exceptions.InvalidUsageException("Negative values are not allowed...");

						SetFeedbackValue(m_FeedBackType, "LedTime", value);
						m_Parent.SetModifiedFlag(); 
					}
				}
				#endregion

				#region WaveFile

				/// <summary>
				/// This property allows for modification of the wave file to be used
				/// for the currently selected feedback type.
				/// </summary>
				[PropertyName(".WAV File")]
				[PropertyType(typeof(string), "string")]
				public string WaveFile
				{
					// Null is returned when the slot has no mapping.
					get { return (string)GetFeedbackValue(m_FeedBackType, "WaveFile"); }
					set 
					{
						// Any string, including null or an empty string, is stored without a
						// check.
						SetFeedbackValue(m_FeedBackType, "WaveFile", value);
						m_Parent.SetModifiedFlag(); 
					}
				}
			
				#endregion

				/// <summary>
				/// Maps a slot and a property name to one field. The names must match exactly, with
				/// case respected. An unmatched name or slot falls through to null.
				/// </summary>
				internal object GetFeedbackValue(ScanParamsAPI.FEEDBACKTYPE feedbackType, string propertyName)
				{
					switch(feedbackType) 
					{
						// SUCCESS maps to the dwDecode fields and szWaveFile, the only wave field
						// without a prefix.
						case ScanParamsAPI.FEEDBACKTYPE.SUCCESS : 
						
							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwDecodeBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwDecodeBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwDecodeLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szWaveFile;

							break;
					
						// START maps to the dwStart fields.
						case ScanParamsAPI.FEEDBACKTYPE.START : 
						
							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwStartBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwStartBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwStartLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szStartWaveFile;

							break;

						// PROCEED maps to the dwIntermed fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROCEED : 
						
							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwIntermedBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwIntermedBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwIntermedLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szIntermedWaveFile;

							break;

						// FAIL maps to the dwFatal fields.
						case ScanParamsAPI.FEEDBACKTYPE.FAIL: 
						
							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwFatalBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwFatalBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwFatalLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szFatalWaveFile;

							break;
					
						// PROBLEM maps to the dwNonfatal fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROBLEM: 
						
							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwNonfatalBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwNonfatalBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwNonfatalLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szNonfatalWaveFile;

							break;

						// PROGRESS maps to the dwActivity fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROGRESS: 

							if(propertyName.Equals("BeepTime"))
								return m_Parent.m_ScanParams.dwActivityBeepTime;
							else if(propertyName.Equals("BeepFrequency"))
								return m_Parent.m_ScanParams.dwActivityBeepFrequency;
							else if(propertyName.Equals("LedTime"))
								return m_Parent.m_ScanParams.dwActivityLedTime;
							else if(propertyName.Equals("WaveFile"))
								return m_Parent.m_ScanParams.szActivityWaveFile;

							break;
					
						
						default : break;
					}
		
					// Reached for any unknown name or slot.
					return null;
				}
			
				/// <summary>
				/// Mirror of GetFeedbackValue. An unmatched name or slot changes nothing, though
				/// the calling setters still mark the parent modified. Numeric values go through
				/// Convert.ToUInt32, which throws on a negative number or a non-numeric object.
				/// </summary>
				internal void SetFeedbackValue(ScanParamsAPI.FEEDBACKTYPE feedbackType,
					string propertyName, object propertyValue)
				{
					switch(feedbackType) 
					{
						// SUCCESS maps to the dwDecode fields and szWaveFile.
						case ScanParamsAPI.FEEDBACKTYPE.SUCCESS : 
						
							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwDecodeBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwDecodeBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwDecodeLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szWaveFile = (string)propertyValue;
							break;
					
						// START maps to the dwStart fields.
						case ScanParamsAPI.FEEDBACKTYPE.START : 

							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwStartBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwStartBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwStartLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szStartWaveFile = (string)propertyValue;
							break;

						// PROCEED maps to the dwIntermed fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROCEED : 

							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwIntermedBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwIntermedBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwIntermedLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szIntermedWaveFile = (string)propertyValue;
							break;

						// FAIL maps to the dwFatal fields.
						case ScanParamsAPI.FEEDBACKTYPE.FAIL: 

							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwFatalBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwFatalBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwFatalLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szFatalWaveFile = (string)propertyValue;
							break;
					
						// PROBLEM maps to the dwNonfatal fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROBLEM: 

							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwNonfatalBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwNonfatalBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwNonfatalLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szNonfatalWaveFile = (string)propertyValue;
							break;

						// PROGRESS maps to the dwActivity fields.
						case ScanParamsAPI.FEEDBACKTYPE.PROGRESS: 
					
							if(propertyName.Equals("BeepTime"))
								m_Parent.m_ScanParams.dwActivityBeepTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("BeepFrequency"))
								m_Parent.m_ScanParams.dwActivityBeepFrequency = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("LedTime"))
								m_Parent.m_ScanParams.dwActivityLedTime = Convert.ToUInt32(propertyValue);
							else if(propertyName.Equals("WaveFile"))
								m_Parent.m_ScanParams.szActivityWaveFile = (string)propertyValue;
							break;
					
						
						default : break;
					}
				}
			}
			#endregion
		}
	}
}
