/*! 
    @enum	GADInAppResolution
    @abstract	Specifies possible event codes returned by the admob_demo.GADInAppResolution intent.
    @constant	RESOLUTION_SUCCESS Indicates that the purchase request completed successfully.
    @constant	RESOLUTION_FAILURE Indicates that an unknown error occurred while the library was processing the purchase request.
    @constant	RESOLUTION_INVALID_PRODUCT Indicates that the requested product cannot be purchased from the Play Store.
    @constant	RESOLUTION_CANCELLED Indicates that the user canceled the purchase flow.    
*/


public enum GADInAppResolution
{
		/// <summary>
		/// No explicit values are given, so the codes run 0 to 3 in declared order and reordering
		/// changes what each number means.
		/// </summary>
		RESOLUTION_SUCCESS,
		RESOLUTION_FAILURE,
		RESOLUTION_INVALID_PRODUCT,
		RESOLUTION_CANCELLED
}
