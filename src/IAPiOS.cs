/*
 * Transaction error codes numbered 0 to 5, and purchase states in which Deferred (2) sits between
 * Failed and Restored.
 */
using UnityEngine;

public enum IOSTransactionErrorCode  {
    	
	SKErrorUnknown                    = 0,
	SKErrorClientInvalid              = 1,
	SKErrorPaymentCancelled           = 2,
	SKErrorPaymentInvalid             = 3,
	SKErrorPaymentNotAllowed          = 4,
	SKErrorStoreProductNotAvailable   = 5
};

public enum InAppPurchaseState {
	Purchased = 0,
	Failed    = 1,
	Deferred  = 2,
	Restored  = 3
};
