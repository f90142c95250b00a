namespace JalviNex.Core
{
}
