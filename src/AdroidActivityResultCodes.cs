/// <summary>
/// Android activity result codes: OK is -1, canceled 0, first user-defined 1.
/// </summary>
public enum AdroidActivityResultCodes
{
	//from https://developer.android.com/reference/android/app/Activity.html
	RESULT_OK 			= -1,
	RESULT_CANCELED 	=  0,
	RESULT_FIRST_USER 	=  1
}
