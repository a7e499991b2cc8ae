/*
 * Callback type for handlers that receive one CSBarcode per invocation.
 */
namespace CSProxy
{
    public delegate void BarcodeEventHandler(CSBarcode barcode);
}
