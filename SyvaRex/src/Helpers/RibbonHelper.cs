/*
 * Keeps the ribbon's recent-documents list and the saved user settings in step. Each add or delete
 * changes the list and then stores its serialized state through the settings service.
 * LoadResentDocuments restores that state into the ribbon.
 */
using System;
using System.Collections.Generic;
using Divelements.SandRibbon;
using Rensalio.ProjectSettings.Interfaces;

namespace SyvaRex.Helpers
{
    public static class RibbonHelper
    {
        /// <summary>
        /// Limit on listed documents; an add that pushes the count above this removes one entry.
        /// </summary>
        const int MENUITEMCOUNT = 11;

        public static void AddResentDocumentPath(string path, Ribbon ribbon, IUserSettingService service)
        {
            ribbon.ApplicationMenu.RecentDocuments.Add(path);

            int count = ribbon.ApplicationMenu.RecentDocuments.Documents.Length;

            // Only one entry is trimmed per call, the last in the Documents array: at 11 entries
            // an add makes 12, and Documents[11] is removed.
            if (count > MENUITEMCOUNT)
            {
                ribbon.ApplicationMenu.RecentDocuments.Remove(ribbon.ApplicationMenu.RecentDocuments.Documents[count - 1].Path);
            }

            //Save Recent Document to config file
            Rensalio.ProjectSettings.UserSettings set = service.LoadUserSettings();
            // GetState serializes the current list; it must be assigned before SaveUserSettings,
            // which takes no argument.
            set.RecentDocuments = ribbon.ApplicationMenu.RecentDocuments.GetState();
            service.SaveUserSettings();
        }

        public static void LoadResentDocuments(Ribbon ribbon, IUserSettingService settingService)
        {
            Rensalio.ProjectSettings.UserSettings set = settingService.LoadUserSettings();
            // A null or empty saved state leaves the ribbon's list unchanged.
            if (!String.IsNullOrEmpty(set.RecentDocuments))
            {
                ribbon.ApplicationMenu.RecentDocuments.SetState(set.RecentDocuments);
            }
        }

        public static void DeleteResentDocumentPath(string path, Ribbon ribbon, IUserSettingService settingService)
        {
            // The list is saved again after the removal, so the next LoadResentDocuments restores
            // it without this path.
            ribbon.ApplicationMenu.RecentDocuments.Remove(path);

            Rensalio.ProjectSettings.UserSettings set = settingService.LoadUserSettings();
            set.RecentDocuments = ribbon.ApplicationMenu.RecentDocuments.GetState();
            settingService.SaveUserSettings();
        }
    }
}
