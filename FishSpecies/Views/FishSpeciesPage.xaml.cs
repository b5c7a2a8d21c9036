/*
 * Lets the user take or pick a photo as soon as the page is built and posts it as multipart form
 * data to the fish API. The API answers with candidate species names, and the page then fetches
 * localized data for each name and adds a numbered item to an observable list bound to the view.
 * Both image handlers follow the same path. They buffer the image, map its extension to a MIME
 * type, send it, and on any failure set Title to ":(". Title therefore doubles as the page's
 * status line. Tapping an item stores its species name in a static field and navigates to the
 * "FishPage" route.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FishSpecies.Translations;
using System.Net;
using System.Threading.Tasks;

namespace FishSpecies.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FishSpeciesPage : ContentPage
    {
        /// <summary>
        /// Static so it outlives this page instance; it is set from the tapped item's
        /// OriginalFishName right before navigation.
        /// </summary>
        public static string userSelectedFish = "";
        public ObservableCollection<FishItem> FishItems { get; set; }
        /// <summary>
        /// One client shared by every page instance, used for the recognition POST and for each
        /// per-name GET.
        /// </summary>
        private static readonly HttpClient client = new HttpClient();

        public FishSpeciesPage()
        {
            InitializeComponent();

            // MainPage.takePicture chooses the image source; the handlers are called directly with
            // a null sender, which neither of them reads.
            if (MainPage.takePicture)
            {
                OnTakeImageClicked(null, EventArgs.Empty);
            }
            else
            {
                OnChooseImageFromGalleryClicked(null, EventArgs.Empty);
            }

            FishItems = new ObservableCollection<FishItem>();
            BindingContext = this;
        }

        /// <summary>
        /// Returns without touching Title when no camera or photo capture is available, or when the
        /// user cancels and the plugin yields null.
        /// </summary>
        public async void OnTakeImageClicked(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                return;
            }

            StoreCameraMediaOptions cameraOptions = new StoreCameraMediaOptions
            {
                PhotoSize = PhotoSize.Full,
                DefaultCamera = CameraDevice.Rear,
                AllowCropping = true
            };

            MediaFile selectedImage = await CrossMedia.Current.TakePhotoAsync(cameraOptions);

            if (selectedImage != null)
            {
                using (Stream stream = selectedImage.GetStream())
                {
                    // The whole image is buffered in memory so its bytes can be sent as a
                    // ByteArrayContent.
                    MemoryStream memoryStream = new MemoryStream();
                    await stream.CopyToAsync(memoryStream);
                    // The format comes from the file extension, not the bytes. On an unsupported
                    // extension the helper has already put a localized message in Title, so the
                    // handler just stops.
                    string selectImageFormat = selectPngorJpegImageFormatOrReturnIncorrectImageFormatError(selectedImage);

                    if (selectImageFormat == "Nonsupportedmimetype")
                    {
                        return;
                    }

                    HttpResponseMessage response;
                    // Exceptions from the POST and non-success status codes both end in the same
                    // ":(" title.
                    try
                    {
                        response = await getFishSpeciesNameResponse(memoryStream.ToArray(), selectImageFormat, selectedImage);
                    }
                    catch (Exception)
                    {
                        // No connection: shown as a failed recognition.
                        setBadApiResponseDescriptionValues();
                        return;
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        await setCorrectApiResponseDescriptionValues(response);
                    }
                    else
                    {
                        setBadApiResponseDescriptionValues();
                    }
                }
            }
        }

        /// <summary>
        /// Gallery variant of the camera flow; it checks only that picking is supported, and a
        /// cancelled pick returns null and ends quietly.
        /// </summary>
        public async void OnChooseImageFromGalleryClicked(object sender, EventArgs e)
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                return;
            }

            MediaFile selectedImage = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Full
            });

            if (selectedImage != null)
            {
                using (Stream stream = selectedImage.GetStream())
                {
                    MemoryStream memoryStream = new MemoryStream();
                    await stream.CopyToAsync(memoryStream);
                    string selectImageFormat = selectPngorJpegImageFormatOrReturnIncorrectImageFormatError(selectedImage);

                    if (selectImageFormat == "Nonsupportedmimetype")
                    {
                        return;
                    }

                    HttpResponseMessage response;
                    try
                    {
                        response = await getFishSpeciesNameResponse(memoryStream.ToArray(), selectImageFormat, selectedImage);
                    }
                    catch (Exception)
                    {
                        // No connection: shown as a failed recognition.
                        setBadApiResponseDescriptionValues();
                        return;
                    }

                    if (response.IsSuccessStatusCode)
                    {
                        await setCorrectApiResponseDescriptionValues(response);
                    }
                    else
                    {
                        setBadApiResponseDescriptionValues();
                    }
                }
            }
        }

        private async void OnSelectedFishClicked(object sender, EventArgs e)
        {
            // The sender is expected to be a Frame whose BindingContext is a FishItem from the
            // list template; any other sender is ignored.
            if ((sender as Frame)?.BindingContext is FishItem FishItem)
            {
                userSelectedFish = FishItem.OriginalFishName;

                await Shell.Current.GoToAsync("FishPage"); // Šo  tiek izmantots pārvirzīšanās uz cita veida lapu 
            }
        }

        /// <summary>
        /// Maps the extension case-insensitively: "IMG_1.JPG" gives ".jpg" and returns
        /// "image/jpeg". Anything else returns the sentinel "Nonsupportedmimetype", which both
        /// callers compare against.
        /// </summary>
        private string selectPngorJpegImageFormatOrReturnIncorrectImageFormatError(MediaFile selectedImage)
        {
            switch (Path.GetExtension(selectedImage.Path).ToLower())
            {
                case ".jpg":
                case ".jpeg":
                    return "image/jpeg";
                case ".png":
                    return "image/png";
                default:
                    var localizedErrorVariantsForPhotoFormat = new Dictionary<string, Tuple<string, string>>
                    {
                        { "English", new Tuple<string, string>("Only PNG or JPEG images are supported!", "Find another photo") },
                        { "Latvian", new Tuple<string, string>("Tiek atbalstīti tikai PNG vai JPEG attēli!", "Atrodi citu fotoattēlu") },
                        { "Spanish", new Tuple<string, string>("¡Sólo se admiten imágenes PNG o JPEG!", "Encuentre otra foto") },
                        { "Russian", new Tuple<string, string>("Поддерживаются только изображения в формате PNG или JPEG!", "Найди другое фото") }
                    };
                    // TranslationManager.currentLang must be one of the four keys above for this
                    // lookup to find a message; only Item1 is shown.
                    Title = localizedErrorVariantsForPhotoFormat[TranslationManager.currentLang].Item1;
                    return "Nonsupportedmimetype";
            }
        }

        private async Task<HttpResponseMessage> getFishSpeciesNameResponse(byte[] imageBytes, string mimeType, MediaFile selectedImage)
        {
            // Recognition always asks for English names whatever the UI language. Those names then
            // act as species keys in the later data and image lookups.
            string url = $"{Config.Servers.FishApi}/Fish/FindFishSpeciesName?language=English";
            using (var content = new MultipartFormDataContent())
            {
                var fileContent = new ByteArrayContent(imageBytes);
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
                // The image goes in form field "file", with the device path as its file name.
                content.Add(fileContent, "file", selectedImage.Path);
                return await client.PostAsync(url, content);
            }
        }

        /// <summary>
        /// Reads the recognition response as a JSON array of names, then for each name requests
        /// species data in the current UI language and uses the first string of that reply as the
        /// label.
        /// </summary>
        private async Task setCorrectApiResponseDescriptionValues(HttpResponseMessage apiResponse)
        {
            if (!apiResponse.IsSuccessStatusCode) { await DisplayAlert("Error", "API Error", "OK"); }
            string responseContent = await apiResponse.Content.ReadAsStringAsync();
            List<string> fishNames = JsonConvert.DeserializeObject<List<string>>(responseContent);

            string SpeciesName = "";
            string currentLanguage = "";
            HttpResponseMessage responseMessage;
            try
            {
                // Counts only successful lookups, so numbering stays consecutive: if the second
                // name fails, the third is shown as "2.".
                int iteration = 1;
                foreach (string fishName in fishNames)
                {
                    // Names are URL-encoded because they go into a query string;
                    // WebUtility.UrlEncode turns a space into '+'.
                    SpeciesName = WebUtility.UrlEncode(fishName);
                    currentLanguage = WebUtility.UrlEncode(TranslationManager.currentLang);
                    responseMessage = await client.GetAsync($"{Config.Servers.FishApi}/Fish/FindFishSpeciesDataByName?speciesName={SpeciesName}&language={currentLanguage}");

                    if (responseMessage.IsSuccessStatusCode)
                    {
                        string responseFishDescriptionByName = await responseMessage.Content.ReadAsStringAsync();
                        List<string> fish_data_by_name = JsonConvert.DeserializeObject<List<string>>(responseFishDescriptionByName);

                        // Items appear one by one, because additions to the ObservableCollection
                        // update the bound view as each lookup finishes. The image URI reuses the
                        // same encoded name and is loaded by the view.
                        FishItems.Add(new FishItem
                        {
                            OriginalFishName = fishName,
                            ImageSource = ImageSource.FromUri(new Uri($"{Config.Servers.FishApi}/Fish/FindFishImageBySpeciesName?speciesName={SpeciesName}")),
                            Title = $"{iteration}. {fish_data_by_name[0]}"
                        });
                        iteration++;
                    }
                    else
                    {
                        // A failed lookup marks Title but the loop goes on with the remaining
                        // names.
                        setBadApiResponseDescriptionValues();
                    }
                }
            }
            catch (Exception)
            {
                // A lookup that fails without a response ends the list, shown as a failed lookup.
                setBadApiResponseDescriptionValues();
            }

        }

        /// <summary>
        /// Overwrites whatever Title held before, including a localized format message.
        /// </summary>
        private void setBadApiResponseDescriptionValues()
        {
            Title = ":(";
        }

    }

    /// <summary>
    /// One list entry per recognized species. OriginalFishName keeps the API's English name for
    /// navigation, while Title holds the numbered, localized label.
    /// </summary>
    public class FishItem
    {
        public string OriginalFishName { get; set; }
        public ImageSource ImageSource { get; set; }
        public string Title { get; set; }
    }
}
