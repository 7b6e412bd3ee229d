/*
 * Picks the language and font resource dictionaries from the current UI culture and moves them to
 * the end of the application's merged dictionaries, which gives their keys precedence in WPF
 * resource lookups. It also stores the chosen language in a static field, which
 * FunctionHomePagePresenter reads to pick localized images.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelraLin.Other.SetSystemLanguage
{
    class SystemCulture
    {
        public static QClientS.Language systemLanguage;

        public void SetProgramLanguageAndFont()
        {
            string requestedCulture = null;
            string requestedFontFamily = null;

            // Only the exact culture name zh-CN selects Chinese; every other culture, including
            // other Chinese variants, gets English.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
            {
                try
                {
                    requestedCulture = @"Resource\Languages\zh_CN.xaml";
                    requestedFontFamily = @"Resource\Fonts\PingFangDictionary.xaml";
                }
                catch { }
                systemLanguage = QClientS.Language.CHINESE;
            }
            else
            {
                try
                {
                    requestedCulture = @"Resource\Languages\en_US.xaml";
                    requestedFontFamily = @"Resource\Fonts\HelveticaDictionary.xaml";
                }
                catch { }
                systemLanguage = QClientS.Language.ENGLISH;
            }
            List<System.Windows.ResourceDictionary> listDict = new List<System.Windows.ResourceDictionary>();

            foreach (System.Windows.ResourceDictionary dicts in System.Windows.Application.Current.Resources.MergedDictionaries)
            {
                listDict.Add(dicts);
            }

            // The dictionaries must already be merged with these exact relative Source strings,
            // because the match compares text, not resolved paths.
            System.Windows.ResourceDictionary FileDict = listDict.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedCulture));

            // Removing and then adding the same dictionary puts it last without creating a
            // duplicate.
            System.Windows.Application.Current.Resources.MergedDictionaries.Remove(FileDict);
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(FileDict);

            FileDict = listDict.FirstOrDefault(d => d.Source.OriginalString.Equals(requestedFontFamily));
            System.Windows.Application.Current.Resources.MergedDictionaries.Remove(FileDict);
            System.Windows.Application.Current.Resources.MergedDictionaries.Add(FileDict);
        }
    }
}
