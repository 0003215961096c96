/*
 * Loads pre-install message boxes from two families of bundle variables when the object is
 * constructed. Each non-empty value is translated to the UI language and split into a header and
 * text. The results are exposed as two ordered lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxtaTia.Models
{
    class MessageBoxManager
    {
        /// <summary>
        /// For each prefix, indices 0 to 7 are read, for example BOOTSTRAPPER_PRE_INSTALL_MSG_0
        /// through BOOTSTRAPPER_PRE_INSTALL_MSG_7; empty values are skipped, so gaps are allowed.
        /// </summary>
        const int MAX_MESSAGES = 8;
        const char HEADER_SEPARATOR = '|';

        const string VAR_PREFIX_PRE_INSTALL_MSG = "BOOTSTRAPPER_PRE_INSTALL_MSG_";
        const string VAR_PREFIX_PRE_INSTALL_MSG_UNINSTALL_GUID = "BOOTSTRAPPER_UNINSTALL_GUIDS_MESSAGE_";

        private BootstrapperModel _bootstrapperModel;
        private List<MessageBoxData> _preMessages = new List<MessageBoxData>();
        private List<MessageBoxData> _preMessagesUninstallGuid = new List<MessageBoxData>();

        public MessageBoxManager(BootstrapperModel bootstrapperModel)
        {
            _bootstrapperModel = bootstrapperModel;
            InitializePreMessages();
        }

        public IEnumerable<MessageBoxData> PreMessages => _preMessages;
        public IEnumerable<MessageBoxData> PreMessagesUninstallGuid => _preMessagesUninstallGuid;

        /// <summary>
        /// This runs only from the constructor, so later changes to the variables are not reflected
        /// in the lists.
        /// </summary>
        void InitializePreMessages()
        {
            GetPreMessages(VAR_PREFIX_PRE_INSTALL_MSG, _preMessages);
            GetPreMessages(VAR_PREFIX_PRE_INSTALL_MSG_UNINSTALL_GUID, _preMessagesUninstallGuid);
        }

        private void GetPreMessages(string bundleVariable, List<MessageBoxData> messagesList)
        {
            for (int i = 0; i < MAX_MESSAGES; i++)
            {
                var varName = string.Format("{0}{1}", bundleVariable, i);
                var var = _bootstrapperModel.VariablesStore.Get(varName);
                AddPreMessage(var.Value, messagesList);
            }
        }

        private void AddPreMessage(string formattedMessage, List<MessageBoxData> messagesList)
        {
            if (!string.IsNullOrEmpty(formattedMessage))
            {
                var header = string.Empty;
                var text = string.Empty;

                var messageWithitranslation = BundleTranslationResolver.ResolveTranslation(formattedMessage);
                // "Title|Body" gives header "Title" and text "Body", "A|B|C" keeps only "A" and
                // "B", and text without '|' leaves the header empty.
                if (messageWithitranslation.Contains(HEADER_SEPARATOR))
                {
                    var parts = messageWithitranslation.Split(HEADER_SEPARATOR);
                    if (parts.Length >= 2)
                    {
                        header = parts[0];
                        text = parts[1];
                    }
                }
                else
                {
                    text = messageWithitranslation;
                }

                messagesList.Add(new MessageBoxData(header, text));
            }
        }
    }
}
