/*
 * Result type for a picked image that carries no data.
 */
using System.Security.Cryptography;
using SA.WindowsStore.Payment;

public class WSAImagePickedResult {
	public WSAImagePickedResult () {
	}
}
