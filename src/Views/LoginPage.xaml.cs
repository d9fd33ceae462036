/*
 * Login page code-behind: binds the injected view model, forwards each appearance to it, and
 * toggles password masking when the eye label is tapped.
 */
using NorviRa.Customer.ViewModels;


namespace NorviRa.Customer.Views
{
	public partial class LoginPage : ContentPage
	{
        LoginViewModel viewModel;
        public LoginPage(LoginViewModel viewModel)
        {
            InitializeComponent();

            BindingContext = this.viewModel = viewModel;    
        }

        protected override void OnNavigatedTo(NavigatedToEventArgs args)
        {
            base.OnNavigatedTo(args);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs the view model's logic each time the page shows.
            viewModel.OnAppearing();
        }

        void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            Label eye = (Label)sender;

            // Label text is the toggle state; any text but "eye" re-masks the password.
            if(eye.Text == "eye")
            {
                eye.Text = "eye-slash";
                passwordEntry.IsPassword = false;
            }
            else
            {
                eye.Text = "eye";
                passwordEntry.IsPassword = true;
            }
        }
    }
}
