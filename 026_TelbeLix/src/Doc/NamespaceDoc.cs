using System;
namespace TelbeLix.Doc
{

	///<summary>
	/// <H2>Overview</H2><p>This is a .NET object oriented API library to administer and control <B>RFID readers.</B></p>
	/// <p>It provides convenient classes to communicate and control RFID readers via their open API.</p> 
	/// <p>This API library supports a variety of features such as Discovering, Configuring and Managing RFID Readers, Regulating RF Transmission, Automatic Tag IO and Event processing.</p>
	/// <p>The library has many different types of classes. It includes generic classes like <a href="ReaderFactory.html">ReaderFactory</a> which provides a user-friendly set of methods to find and configure readers and IXR420 readers.
	///  It includes various classes and methods to interact with a RFID Tag and classes that deals with RFID Tag and Reader Event.</p>
	/// <p> This help document is arranged in four distinct sections:</p>
	/// <A NAME="Section_1"></A>
	/// <H4><a href="#Section_1">Section 1.</a> The reader fundamentals</H4>
	/// <p>Provides the classes and methods for managing an RFID Reader.</p>
	/// <p>The <B>Fundamentals</B> enables a user to create secure communication interface(s) with the RFID reader.<BR>Below is the list of functionality exposed by these classes.<BR>
	///Identifying and connecting to the reader<BR>Establishing connection with the reader(optionally notification channel)<BR>Starting the event notification for the reader<BR>
	/// Setting Server based protection to the reader<BR>Disabling Server based protection<BR>Changing User ID's and User-Passwords<BR>Resetting User ID's and User-Passwords<BR>
	/// Taking reader out of the log<BR>Retrying the server after a certain number of failure to connect to the reader.<BR>Terminating all communication with the reader.</p>
	/// <p>Below is the list of functionality exposed  to the user by the classes and the methods to configure theses. For eg: to send an event notification to certain IP Address 203.0.113.91 at Port 4949 you can do
	/// <BR/>reader.EventNotification.AddNotificationAddress("203.0.113.91", 4949);<BR/></p>
	/// Controlling the reader Logs using <a href="ReaderFundamentals/Log.html">Log</a><BR/>
	/// Control what events to be reported and listen to the notifications using 
	/// <a href="ReaderFundamentals/EventNotification.html#ReaderEvents">ReaderEvents</a><BR>Controlling the Event notifications using <a href="ReaderFundamentals/EventNotification.html">EventNotification</a><BR>
	/// Polling/Recovering any notification from the reader using token and <a href="ReaderFundamentals/EventNotification.html">EventNotification</a><BR/>Control the behavior of a Reader when it is re-connected after a 
	/// communication loss <a href="ReaderFundamentals/Recovery.html">Recovery</a> <BR/>
	/// Defines the operational behavior of the IPT (IXR420) reader using <a href="ReaderFundamentals/OperationMode.html">OperationMode</a><BR/>
	/// Reading the Sensor <a href="ReaderFundamentals/Sensor.html">Sensor</a>
	/// </p>
	/// <A NAME="Section_2"></A>	
    /// <H4><a href="#Section_2">Section 2.</a> RF, Logical and Network configuration</H4>
	/// <p>These are classes and methods for configuring the regulatory requirement of the RFID reader, Antenna, IO Pins and Tag Group. These classes can also be used to configure the network settings like IP Allocation mode and the IP Address of the reader.</p> 
	/// <p>List of functionalities available under various classes are.<BR/>
	/// Gets the capabilities of a model which is stored in the reader using <a href="ReaderFundamentals/ModelInformation.html">ModelInformation</a><BR/>
	/// Performs night snooping and returns the RF channel in use. In case of multiple antenna, user could run the survey at a certain frequency on a certain antenna.</p>
    /// <p>Along with following two classes which tells about the channel in use, it also gives detailed information about the channel in use. Averages RSSI value for a channel over a time</p><BR/>
    /// Channel Info <a href="RfConfig/ChannelInfo.html">ChannelInfo</a><BR/>
	/// RF Survey <a href="RfConfig/RFSurvey.html">RFSurvey</a><BR>
	/// Performs Hopping on the Reader to avoid interference and reduces the risk losing the entire RF band. It also limits the number of available RF channel.After a successful operation it returns the channel in use by the reader.</p>
    /// <p>Along with following class which tells about the channel in use, it also tells about the hopping algorithm.</p>
	/// RF Channel Hopping Configuration <a href="RfConfig/RFChannelHopping.html">RFChannelHopping</a><BR>
	// Controls RF Transmitter settings such as Maximum Transmission Power, Maximum Receiver Sensitivity and the selection of frequencies that is permitted to use. <BR>
	/// RF Configuration<a href="RfConfig/RFConfiguration.html">RFConfiguration</a><BR>
	///Controlling IO Pins connected to Reader. The Input Pins can be polled and be notified on a change of state of any input pin connected to reader. Polling can be also set on Output Pins.This class also lists, the maximum number of Pins available on the Reader, and it specifies if a certain pin is configurable for Input/Output.<BR>
	/// GPI and GPO Configuration<a href="RfConfig/GpiGpo.html" >GpiGpo</a><BR> 
	/// GPO Event Generation based on Input Pin is a special kind of class where the output Pin is set, based GPI state change.<BR>
	/// GPO Event Generation<a href="RfConfig/GpoEventGeneration.html">GpoEventGeneration</a><BR>A Tag Group is a set of tags sharing a set of tag operations to be performed. Tag Operation Sequences can be created which can perform Tag Operation on all the tag in a Tag Group.The reader holds 100 TagGroup spaces. So that many number of TagOperationSequence can also be created.<BR> 
	/// Tag Group Creation <a href="RfConfig/TagGroup.html" >TagGroup</a><BR/>
	/// Tag Operation Sequences <a href="RfConfig/TagOperationSequences.html">TagOperationSequences</a><BR>
	/// Tag Read and Write Operations can be performed using tag operations. Each tag operation has an unique ID which references it on all tag operations. A TagOperation defines an operation perform on the tag. Both read &amp; write operation need a parameters which are defined on TOP Config.<BR>
	/// Tag Filter uses EPCC value (Tag Selection) to define which tag to perform operation on.A Tag Filter can be defined to include or exclude tags in a Tag Group in a tag operation sequence.<BR>
	///  Tag Operation for Read, Write, Block Erase, Lock, Kill, BlockPermalock, QT Read/Write, Access password lock etc. <a href="RfConfig/TagOperation.html">TagOperation</a>
	///  <BR>Tag Filter <a href="RfConfig/TagFilter.html">TagFilter</a><BR>
	/// Configures the Inventory settings. An inventory Pattern is the evaluation of a set of Tag Operation Sequences in a specified order/sequence. <BR>
	/// Inventory Patterns <a href="RfConfig/InventoryPattern.html">InventoryPattern</a><BR>
	/// Configures the Network configuration. Checks if automatic/manual IP Allocation protocol is being used. It configures Host Name, IP Address, DNS Name and Subnet Mask for the reader. Network Parameters are saved to the non-volatile memory and come into effect only after the reader is restarted.<BR>
	/// Network <a href="RfConfig/Network.html">Network</a><BR/>
	/// Configures the local time zone of the reader. The Time Zone is saved on the non-volatile memory and becomes effective only after the reader is restarted.<BR>
	/// Time Zone <a href="RfConfig/TimeZone.html">TimeZone</a> <BR>Anything you do on a reader like power outage,setting registry or uploading a file is logged by the reader it self. This Log space is volatile. However the size of this volatile Log space is defined by this parameter. If the Log limit is greater than the free volatile memory then the free memory is given. 
	/// The Logs of this volatile memory can also be sent to a LOG file available on the remote host.<BR/>
	/// Log Settings<a href="RfConfig/SymbolLogSettings.html">SymbolLogSettings</a>
	/// <p><B>Note : All the classes (except TagGroup and TagOperationSequence) under Section 'RF, Logical and Network Configuration' needs enabling them for use before one can configure it.</B></p>
	///<A NAME="Section_3"></A><H4><a href="#Section_3">Section 3.</a> Antenna Management</H4>
	/// <p>List of classes that deals with external (non-onboard) antennae. These classes could be used for Administractive purpose of managing Antenna max Power,Antenna Zone etc.</p>
	/// <p>
	/// External Antenna setting<a href="AntennaManagement/ExternalAntennaSettings.html">ExternalAntennaSettings</a><BR>
	/// Antenna Information <a href="AntennaManagement/AntennaInformation.html">AntennaInformation</a><BR>
	/// Antenna Configurations <a href="AntennaManagement/AntennaTags.html">AntennaTags</a><BR>
	/// Antenna Characteristic <a href="AntennaManagement/AntennaCharacteristic.html">AntennaCharacteristic</a><BR>
	/// </p>
	/// <A NAME="Section_4"></A>
	/// <H4><a href="#Section_4">Section 4.</a> Advanced Functionalities</H4>
	/// <p>List of classes which have functionalities exposed by the reader for Academic and investigation purpose.
	/// </p>
	/// <p>
	/// Tag Inventory Operation<a href="AdvancedFunctionalities/TagInventory.html">TagInventory</a><BR>
	/// Tag Access Operation<a href="AdvancedFunctionalities/TagAccess.html">TagAccess</a><BR>
	/// Tag Selection<a href="AdvancedFunctionalities/TagSelection.html">TagSelection</a><BR>
	/// </p>
	/// <p>Hardware: <a href="../../ReleaseNotes.html">ReleaseNotes</a><BR>
	/// Software: <a href="Release_History.html">Important notes on APIs </a></P>
	/// <p><a href="ExceptionsAndErrorHandling/Troubleshooting.html">Troubleshooting</a>
	/// </p>
	///</summary>
	public class NamespaceDoc
	{
		/// <summary>
		/// Private constructor, so the type cannot be instantiated.
		/// </summary>
		private NamespaceDoc() {}
	}
}
