/*
 * Supplies the app's interface text in four languages as static string-to-string tables that share
 * the same label keys, and hands back one table according to a shared language name. A caller sets
 * currentLang, then calls getUserSelectedLanguageDictionary and indexes the result by a key such
 * as "TipsLabel" to get the text to display. Every member is static, so the name and the tables
 * are shared by the whole process, and a change to currentLang affects each later call from
 * anywhere. The tables are filled once by their field initializers, and nothing here rebuilds or
 * checks them afterwards.
 */
using System.Collections.Generic;


namespace FishSpecies.Translations
{
    /// <summary>
    /// Being a static class, it cannot be instantiated or inherited, and its field initializers run
    /// in the order they are written, before any of its static fields is first read, so currentLang
    /// and all four tables are ready by the time any caller touches the class. The fields are
    /// public and not readonly, so other code can replace a whole table or the language name at any
    /// time, and lookups made after that see the new value.
    /// </summary>
    public static class TranslationManager
    {
        /// <summary>
        /// Selects which table getUserSelectedLanguageDictionary returns; it must hold one of
        /// the four exact names matched there, compared case-sensitively, or English is used.
        /// </summary>
        public static string currentLang = "English";

        


        /// <summary>
        /// English is the fallback table. All four tables must carry the same keys, since a lookup
        /// by indexer throws KeyNotFoundException for a key missing from the selected language.
        /// </summary>
        public static Dictionary<string, string> English = new Dictionary<string, string>
        {
            { "TakeImageLabel", "Take Image" },
            { "SelectImageLabel", "Select Image" },

            { "TakePictureLabel", "Take Picture" },
            { "TakePictureDescriptionLabel", "Take a picture and find the name of species" },

            { "SelectPictureLabel", "Select Image" },
            { "SelectPictureDescriptionLabel", "Pick a photo from your gallery" },

            { "TipsLabel",  "Tips" },
            { "TipsDescriptionLabel",  "Read these tips before taking pictures!" },

            { "AboutLabel",  "About" },
            { "AboutDescriptionLabel",  "Read more about the application" },

            { "FlashLightTipsLabel",  "Take pictures in broad daylight or with flash light" },
            { "FlashLightTipsDescription",  "Dim images are harder to identify and pictures without flashlight 'appear' washed which can throw off the alghoritm." },

            { "SmallFishTipsLabel",  "Take pictures of small fish in your palm or in grass" },
            { "SmallFishDescription",  "Most of our small fish training images are done with fish in the palm of Your hand or in grass, so it's best to do the same." },

            { "SubjectTipsLabel",  "Take a closer picture" },
            { "SubjectDescription",  "Remove unwanted background info by being closer, but not too close." },

            { "WhatLabel", "What can I do?"},
            { "WhatDescription", "Identify fish species effortlessly by using Your phone! Take a photo and we will provide you with the species name."},

            { "HelpLabel", "Help Us Improve"},
            { "HelpDescription", "Hey, we don't know everything and the alghoritm doesn't too! If You want us to be better and see a mistake, send us an email at feedback@mail.example or write a review! We would love that!"},

            { "SubscriptionButtonLabel",  "Subscription" },
            { "SubscriptionLabel",  "Subscribe" },
            { "TrialDaysLabel",  " hours of free trial left." },
            { "EmailInstructionLabel",  "Stripe will ask Your e-mail,\nadd it here too!" },
            { "EmailEntryLabel",  "E-mail" },
            { "SubscribeButton",  "Monthly Subscription" },
            { "LifeTimeButton",  "Get a lifetime deal" },
            { "ActivateSubscriptionButton",  "Activate Subscription" },
            { "UnsubscribeLabel",  "You can unsubscribe any time!" },
            { "FreeTrialEndedLabel",  "FREE TRIAL HAS ENDED" },
	        { "CouldAlsoBeLabel",  "Possibly " },

            { "ShopLabel",  "Shop" },
        };

        /// <summary>
        /// Some values here carry leading or trailing spaces that the other languages lack; they
        /// show up in the displayed text.
        /// </summary>
        public static Dictionary<string, string> Russian = new Dictionary<string, string>
        {
            { "TakeImageLabel",  "Сделать снимок" },
            { "SelectImageLabel",  "Выбрать снимок" },

            { "TakePictureLabel",  "Сделать снимок" },
            { "TakePictureDescriptionLabel",  "Сфотографируйте и найдите название вида" },

            { "SelectPictureLabel",  "Выберите снимок" },
            { "SelectPictureDescriptionLabel",  "Выберите фотографию из своей галереи" },

            { "TipsLabel",  "Советы " },
            { "TipsDescriptionLabel",  "Прочтите эти советы перед съемкой!" },

            { "AboutLabel",  "Больше" },
            { "AboutDescriptionLabel",  "Узнать больше" },

            { "FlashLightTipsLabel",  "Фотографируйте при дневном свете или со вспышкой" },
            { "FlashLightTipsDescription",  "Тусклые изображения труднее идентифицировать, а снимки без фонаря \"кажутся\" замыленными, что может сбить с толку алгоритм." },

            { "SmallFishTipsLabel",  "Сфотографируйте мелких рыбок на ладони или в траве" },
            { "SmallFishDescription",  "Большинство наших учебных изображений мелких рыб сделаны с рыбами на ладони или в траве, поэтому лучше всего поступать так же." },

            { "SubjectTipsLabel",  "Делайте более близкий снимок" },
            { "SubjectDescription",  "Устраните нежелательную фоновую информацию, подойдя ближе, но не слишком близко." },

            { "WhatLabel", "Что я могу сделать?"},
            { "WhatDescription", "Определяйте виды рыб без особых усилий, используя только свой телефон! Сфотографируйте рыбу, и мы сообщим вам ее видовое название."},

            { "HelpLabel", "Помогите нам улучшить это приложение"},
            { "HelpDescription", "Эй, мы не знаем всего, и альгоритм тоже не знает! Если Вы хотите, чтобы мы стали лучше и увидели ошибку, напишите нам на feedback@mail.example! Мы будем рады!"},

            { "SubscriptionButtonLabel",  "Подписка " },
            { "SubscriptionLabel",  "Подписка " },
            { "TrialDaysLabel",  " часа/часов бесплатно." },
            { "EmailInstructionLabel",  "(Stripe спросит ваш e-mail,\nдобавьте его сюда тоже!" },
            { "EmailEntryLabel",  "Э-почта" },
            { "SubscribeButton",  "Ежемесячная подписка" },
            { "LifeTimeButton",  " Пожизненная подписка" },
            { "ActivateSubscriptionButton",  "Активировать подписку" },
            { "UnsubscribeLabel",  "Mожете отказаться от \nподписки в любое время!" },
            { "FreeTrialEndedLabel",  "БЕСПЛАТНАЯ ВЕРСИЯ ЗАКОНЧИЛАСЬ" },
	        { "CouldAlsoBeLabel",  "Возможно " },

            { "ShopLabel",  "Магазин" },
        };

        /// <summary>
        /// Keys must match English exactly; any key left out throws when Latvian is selected and
        /// that key is read.
        /// </summary>
        public static Dictionary<string, string> Latvian = new Dictionary<string, string>
        {
            { "TakeImageLabel",  "Nofotogrāfēt" },
            { "SelectImageLabel",  "Izvēlēties bildi" },

            { "TakePictureLabel",  "Nofotogrāfēt" },
            { "TakePictureDescriptionLabel",  "Nofotogrāfē zivi un uzzini tās sugu" },

            { "SelectPictureLabel",  "Izvēlies attēlu" },
            { "SelectPictureDescriptionLabel",  "Izvēlies attēlu no galerijas" },

            { "TipsLabel",  "Padomi" },
            { "TipsDescriptionLabel",  "Izlasi šos padomus pirms fotografēšanas!" },

            { "AboutLabel",  "Vairāk" },
            { "AboutDescriptionLabel",  "Lasi vairāk par aplikāciju" },

            { "FlashLightTipsLabel",  "Fotografē dienas gaismā vai ar zibspuldzi." },
            { "FlashLightTipsDescription",  "Tumšus attēlus ir grūtāk identificēt, un attēli bez zibspuldzes \"šķiet\" izplūduši, kas var izjaukt alghoritmu." },

            { "SmallFishTipsLabel",  "Fotografē mazas zivtiņas savā plaukstā vai zālē" },
            { "SmallFishDescription",  "Lielākā daļa no mūsu mazo zivtiņu apmācības attēliem ir uzņemti ar zivtiņām plaukstā vai zālē, tāpēc vislabāk ir darīt to pašu." },

            { "SubjectTipsLabel",  "Uzņem tuvāku attēlu" },
            { "SubjectDescription",  "Noņem nevēlamu fona informāciju, atrodoties tuvāk, bet ne pārāk tuvu." },

            { "WhatLabel", "Ko es varu darīt?"},
            { "WhatDescription", "Identificē zivju sugas bez piepūles, izmantojot tikai tālruni! Uzņem fotoattēlu un iegūsti sugas nosaukumu."},

            { "HelpLabel", "Palīdzi mums uzlaboties"},
            { "HelpDescription", "Ei, mēs nezinām visu, un algoritms arī nezina! Ja vēlies, lai mēs būtu labāki, un redzi kļūdu, sūti mums e-pastu uz feedback@mail.example vai raksti komentāru! Mēs par to priecātos!"},

            { "SubscriptionButtonLabel",  "Abonements" },
            { "SubscriptionLabel",  "Abonē" },
            { "TrialDaysLabel",  " stunda/stundas bezmaksas" },
            { "EmailInstructionLabel",  "Stripe lūgs Jūsu e-pastu,\npievienojiet to arī šeit!" },
            { "EmailEntryLabel",  "E-pasts" },
            { "SubscribeButton",  "Ikmēneša abonements" },
            { "LifeTimeButton",  "Mūža abonements" },
            { "ActivateSubscriptionButton",  "Aktivizēt abonementu" },
            { "UnsubscribeLabel",  "Vari atteikties no \nabonēšanas jebkurā laikā!" },
            { "FreeTrialEndedLabel",  "BEZMAKSAS VERSIJA BEIGUSIES" },
	        { "CouldAlsoBeLabel",  "Iespējams " },

            { "ShopLabel",  "Veikals"},
        };

        /// <summary>
        /// Keys must match English exactly; any key left out throws when Spanish is selected and
        /// that key is read.
        /// </summary>
        public static Dictionary<string, string> Spanish = new Dictionary<string, string>
        {
            { "TakeImageLabel",  "Tomar Foto" },
            { "SelectImageLabel",  "Seleccionar" },

            { "TakePictureLabel",  "Tomar Foto" },
            { "TakePictureDescriptionLabel",  "Haz una foto y busca el nombre de la especie" },

            { "SelectPictureLabel",  "Seleccionar" },
            { "SelectPictureDescriptionLabel",  "Elige una foto de tu galería" },

            { "TipsLabel",  "Consejos" },
            { "TipsDescriptionLabel",  "Lee estos consejos antes de hacer fotos!" },

            { "AboutLabel",  "Acerca de" },
            { "AboutDescriptionLabel",  "Descubre más sobre la aplicación" },

            { "FlashLightTipsLabel",  "Haz fotos a plena luz del día o con flash" },
            { "FlashLightTipsDescription",  "Las imágenes en penumbra son más difíciles de identificar y las imágenes sin linterna \"aparecen\" lavadas, lo que puede desvirtuar el algoritmo." },

            { "SmallFishTipsLabel",  "Haz fotos de pececillos en la palma de tu mano o en la hierba" },
            { "SmallFishDescription",  "La mayoría de nuestras imágenes de entrenamiento de peces pequeños se hacen con peces en la palma de la mano o en la hierba, así que es mejor hacer lo mismo." },

            { "SubjectTipsLabel",  "Haz una foto más de cerca" },
            { "SubjectDescription",  "Elimina la información de fondo no deseada acercándote, pero no demasiado." },

            { "WhatLabel", "¿Qué puedo hacer?"},
            { "WhatDescription", "¡Identifique especies de peces sin esfuerzo con sólo usar su teléfono! Haz una foto y te daremos el nombre de la especie."},

            { "HelpLabel", "Ayúdenos a mejorar"},
            { "HelpDescription", "Oye, ¡no lo sabemos todo y el alghoritmo tampoco! Si quieres que seamos mejores y ves un error, ¡envíanos un email en feedback@mail.example! ¡Nos encantaría!"},

            { "SubscriptionButtonLabel",  "Suscripción" },
            { "SubscriptionLabel",  "Suscripción" },
            { "TrialDaysLabel",  " horas de prueba gratuita" },
            { "EmailInstructionLabel",  "Stripe te pedirá tu e-mail,\n¡añádelo aquí también!" },
            { "EmailEntryLabel",  "Correo electrónico" },
            { "SubscribeButton",  "Suscripción mensual" },
            { "LifeTimeButton",  " Suscripción de por vida" },
            { "ActivateSubscriptionButton",  "Activar suscripción" },
            { "UnsubscribeLabel",  "¡Puede darse de baja\nen cualquier momento!" },
            { "FreeTrialEndedLabel",  "PRUEBA GRATUITA HA FINALIZADO" },
	        { "CouldAlsoBeLabel",  "Posiblemente " },

            { "ShopLabel",  "Tienda"},
        };

        /// <summary>
        /// Returns the live shared dictionary for currentLang, so a caller that adds or changes
        /// entries alters that language for the whole app. An unknown, empty or differently cased
        /// name, or null, falls through to the default branch and returns English.
        /// </summary>
        public static Dictionary<string, string> getUserSelectedLanguageDictionary()
        {
            // Declared without an initial value, so C# definite-assignment rules require every
            // path that reaches the final return to have assigned it. Each named case does this
            // before its break, while the default branch returns on its own and never reads it. A
            // new case that forgets the assignment would therefore fail to build rather than
            // return an unset value.
            Dictionary<string, string> dictionary;
            // A switch on a string compares with ordinal, case-sensitive equality against the
            // constant labels, so the match is exact character for character. For example, with
            // currentLang set to "Latvian" the second case is taken, dictionary becomes the
            // Latvian table, break leaves the switch, and the last line returns it. With "Latvian
            // " (trailing space) or "LATVIAN", no case matches and the default branch runs. A null
            // currentLang does not throw here, since a null string simply matches no constant
            // case.
            switch(currentLang)
            {
                // Listed explicitly even though the default branch yields the same table, so with
                // currentLang equal to "English" this path and the default one give back the
                // identical English object.
                case "English":
                    // Takes the reference held in the English field at this moment; if other code
                    // later replaces that field with a new dictionary, callers that kept an
                    // earlier result still hold the old table.
                    dictionary = English;
                    break;
                case "Latvian":
                    // No per-key fallback happens here: once the Latvian table is chosen, every
                    // lookup goes to it alone, and English is not consulted for any key it might
                    // lack.
                    dictionary = Latvian;
                    break;
                case "Spanish":
                    dictionary = Spanish;
                    // Each non-empty switch section in C# must end in break, return or a similar
                    // jump, so control cannot run on from the Spanish case into the Russian one.
                    break;
                case "Russian":
                    // Russian is the last named case; another language needs both its own table
                    // with the same keys and its own case here, since any name not listed falls to
                    // English.
                    dictionary = Russian;
                    break;
                default:
                    // Returns straight away instead of assigning dictionary and breaking, so the
                    // local stays unassigned on this path; that is allowed because the shared
                    // return below is never reached from here.
                    return English;

            }

            // Reached only after one of the four named cases has set dictionary, and it returns
            // whatever reference the chosen field held, null included, with no checking of its
            // own, so a field set to null elsewhere would reach the caller as null and fail on its
            // first indexer read.
            return dictionary;
        }
    }


}
