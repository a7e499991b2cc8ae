using System.Collections.Generic;

namespace CSProxy
{    
    /// <summary>
    /// Codes are grouped by range. Success codes are 0 and 600, S_NOT_OPEN is -1, and the E_ codes
    /// run from 100 up. N_NULL is 1, so not every code other than 0 is an E_ error.
    /// </summary>
    public enum Status 
   {
    S_SUCCESS = 0,
	S_NOT_OPEN = -1,
    S_LOCKED = 10,
	// Invalid App handle provided...
	E_INVALID_APPHANDLE = 100,
	// CoreScanner service is not available
	E_COMMLIB_UNAVAILABLE = 101,
	// Provided input buffer is null pointer
	E_NULL_BUFFER_POINTER = 102,
	// Provided input buffer referes to invalid memory
	E_INVALID_BUFFER_POINTER = 103,
	// The length of the provided buffer doesn't match with the required
	// length of buffer. (This may be because one or more argument provided
	// was not matching with the required format.)
	E_INCORRECT_BUFFER_SIZE = 104,
	// Same sceanner type used during open
	E_DUPLICATE_TYPES = 105,
	// Incorrect number of types used during open
	E_INCORRECT_NUMBER_OF_TYPES = 106,
	// one or more argument provided was not matching with 
	// the required format
	E_INVALID_ARG = 107,
	// Provided ScannerID is invalid
	E_INVALID_SCANNERID = 108,
	// Incorrect number of events during subscribe/unsubscribe
	E_INCORRECT_NUMBER_OF_EVENTS = 109,
	// Duplicate events during a API call
	E_DUPLICATE_EVENTID = 110,
	// Invalid eventid List
	E_INVALID_EVENTID = 111,
	// Scanner busy/claimed or disconnected
	E_DEVICE_UNAVAILABLE = 112,
	// Invalid request op-code
	E_INVALID_OPCODE = 113,
	/// <summary>
	/// Listed between the invalid opcode (113) and async (115) codes.
	/// </summary>
	E_INVALID_TYPE = 114,
	// Async API are not supported
	E_ASYNC_NOT_SUPPORTED = 115,

	E_OPCODE_NOT_SUPPORTED = 116,

	E_OPERATION_FAILED = 117,

	E_REQUEST_FAILED = 118,

	/// <summary>
	/// The 200 range covers open and close state.
	/// </summary>
	E_ALREADY_OPENED = 200,
	
	E_ALREADY_CLOSED = 201,

	E_CLOSED = 202,
////CoreScannerCSDK - XML BUILD AND PARSE ERRORS

	// Provided input xml is invalid
	E_INVALID_INXML = 300,
	// Internal XML framework error
	E_XMLREADER_NOT_CREATED = 301,
	// Internal XML framework error
	E_XMLREADER_INPUT_NOT_SET = 302,
	// Internal XML framework error
	E_XMLREADER_PROPERTY_NOT_SET = 303,
	// Internal XML framework error
	E_XMLWRITER_NOT_CREATED = 304,
	// Internal XML framework error
	E_XMLWRITER_OUTPUT_NOT_SET = 305,
	// Internal XML framework error
	E_XMLWRITER_PROPERTY_NOT_SET = 306,
	// Internal XML framework error
	E_XML_ELEMENT_CANT_READ = 307,
	// Internal XML framework error
	E_XML_INVALID_ARG = 308,
	// Internal XML framework error
	E_XML_WRITE_FAIL= 309,
	// Provided input XML length exceed the buffer length defined by CoreScanner
	E_XML_INXML_EXCEED_LENGTH = 310,
	// The length of the response exceed the buffer length defined by CoreScanner
	E_XML_EXCEED_BUFFER_LENGTH = 311,	

////CoreScannerDONE
	// Null pointer exception over interop
	E_NULL_POINTER = 400,
	// Duplicate registration from same process/client
	E_DUPLICATE_CLIENT = 401,

	////Specific errors for update firmware
	E_FW_INVALID_DATFILE  = 500,
	/// <summary>
	/// The firmware update errors take 500 to 506 in sequence.
	/// </summary>
	E_FW_UPDATE_FAILED_IN_SCN = 501,
	E_FW_READ_FAILED_DATFILE  = 502,
	E_FW_UPDATE_INPROGRESS = 503,
	E_FW_UPDATE_ALREADY_ABORTED = 504,
	E_FW_UPDATE_ABORTED = 505,
	E_FW_SCN_DETTACHED = 506,
	////done the specific errors

	////Specific success message for update firmware
	S_FW_SWCOMP_RESIDENT = 600, /*That image is reserved is used for special commands and doesn't update*/
	
	/// <summary>
	/// Is 1, which sits between S_SUCCESS (0) and S_LOCKED (10).
	/// </summary>
	N_NULL = 1
}
}
