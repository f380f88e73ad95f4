namespace SyvaRex.Reports
{
}
