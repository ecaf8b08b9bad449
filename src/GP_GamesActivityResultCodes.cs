/*! 
    @enum	GP_GamesActivityResultCodes
    @constant	RESULT_OK
    @constant	RESULT_CANCELED
    @constant	RESULT_FIRST_USER
    @constant	RESULT_RECONNECT_REQUIRED
    @constant	RESULT_SIGN_IN_FAILED
    @constant	RESULT_LICENSE_FAILED
    @constant	RESULT_APP_MISCONFIGURED
    @constant	RESULT_LEFT_ROOM
    @constant	RESULT_NETWORK_FAILURE
    @constant	RESULT_SEND_REQUEST_FAILED
    @constant	RESULT_INVALID_ROOM
*/


public enum GP_GamesActivityResultCodes
{
	/// <summary>
	/// The first three match Android Activity result values. The 10001 to 10008 codes sit above
	/// RESULT_FIRST_USER, so they do not collide with them.
	/// </summary>
	RESULT_OK 				=  -1,
	RESULT_CANCELED 		=  0,
	RESULT_FIRST_USER 		=  1,

	// Custom codes

	RESULT_RECONNECT_REQUIRED 	= 10001,
	RESULT_SIGN_IN_FAILED 		= 10002,
	RESULT_LICENSE_FAILED 		= 10003,
	RESULT_APP_MISCONFIGURED 	= 10004,
	RESULT_LEFT_ROOM 			= 10005,
	RESULT_NETWORK_FAILURE 		= 10006,
	RESULT_SEND_REQUEST_FAILED 	= 10007,
	RESULT_INVALID_ROOM 		= 10008,




}
