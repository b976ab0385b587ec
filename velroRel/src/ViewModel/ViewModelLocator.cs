using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Practices.ServiceLocation;
using velroRel.Model;

namespace velroRel.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// Use the <strong>mvvmlocatorproperty</strong> snippet to add ViewModels
    /// to this locator.
    /// </para>
    /// <para>
    /// In Silverlight and WPF, place the ViewModelLocatorTemplate in the App.xaml resources:
    /// </para>
    /// <code>
    /// &lt;Application.Resources&gt;
    ///     &lt;vm:ViewModelLocatorTemplate xmlns:vm="clr-namespace:wp8nop"
    ///                                  x:Key="Locator" /&gt;
    /// &lt;/Application.Resources&gt;
    /// </code>
    /// <para>
    /// Then use:
    /// </para>
    /// <code>
    /// DataContext="{Binding Source={StaticResource Locator}, Path=ViewModelName}"
    /// </code>
    /// <para>
    /// In the View.
    /// </para>
    /// <para>
    /// You can also use Blend to do all this with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
		static ViewModelLocator()
		{
            
            // Lets ServiceLocator.Current resolve through SimpleIoc.Default. It must run before
            // any property below is read.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Register the View Models
            if (ViewModelBase.IsInDesignModeStatic)
            {
                // In the designer the design-time data service is registered instead of the one
                // that calls the web service.
                SimpleIoc.Default.Register<IDataService, Design.DesignDataService>();
            }
            else
            {
                SimpleIoc.Default.Register<IDataService, DataService>();
            }

            // SimpleIoc gives back one shared instance per type, so each property below returns
            // the same view model every time it is read.
            SimpleIoc.Default.Register<CarrelloViewModel>();
			SimpleIoc.Default.Register<ProdottiListViewModel>();
					SimpleIoc.Default.Register<MainViewModel>();
                SimpleIoc.Default.Register<DettaglioProdottoViewModel>();
}

        /// <summary>
        /// Each property here is a binding entry point that resolves its view model from the
        /// container on every read.
        /// </summary>
        public CarrelloViewModel Carrello
		{
			get
			{
				return ServiceLocator.Current.GetInstance<CarrelloViewModel>();
			}
		}
        public ProdottiListViewModel ProdottiList
		{
			get
			{
				return ServiceLocator.Current.GetInstance<ProdottiListViewModel>();
			}
		}
                     
		public MainViewModel Main
		{
			get
			{
				return ServiceLocator.Current.GetInstance<MainViewModel>();
			}
		}

        public DettaglioProdottoViewModel DettaglioProdotto
        {
            get
            {
                return ServiceLocator.Current.GetInstance<DettaglioProdottoViewModel>();
            }
        }

		
		public static void Cleanup()
        {
        }
    }
}
