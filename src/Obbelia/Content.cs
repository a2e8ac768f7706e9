namespace Obbelia
{
}
