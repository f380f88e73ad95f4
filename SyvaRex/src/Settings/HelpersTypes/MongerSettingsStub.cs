namespace SyvaRex.Settings.HelpersTypes
{

  class ProxyStub
  {
  }

  class MongerSettingsStub
  {
  }
}
