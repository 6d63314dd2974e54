// Bluetooth.cs and RemoteDevices.cs name this namespace in a using directive; nothing in it is used.
namespace Symbol.WPAN.Bluetooth.RegAccess
{
}
