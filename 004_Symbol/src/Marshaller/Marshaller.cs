namespace Symbol.Marshaller
{
}
