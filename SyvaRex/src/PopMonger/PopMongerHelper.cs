namespace SyvaRex.PopMonger
{
}
