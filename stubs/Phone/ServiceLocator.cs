// Stand-in for CommonServiceLocator 1.3 (namespace Microsoft.Practices.ServiceLocation), which is not
// served: it hands on to CommonServiceLocator 2.0.5, the one that MvvmLight's SimpleIoc implements.
namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static CommonServiceLocator.IServiceLocator Current
        {
            get { return CommonServiceLocator.ServiceLocator.Current; }
        }

        public static void SetLocatorProvider(CommonServiceLocator.ServiceLocatorProvider newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider);
        }
    }
}
