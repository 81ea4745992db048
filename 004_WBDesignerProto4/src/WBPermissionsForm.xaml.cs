/*
 * Edits a permission collection through a form with lists of allowed, denied and searched-for
 * actors, plus a choice between allow-all and allow-selected. Changes go to a working collection
 * obtained from Clone, and the caller's collection is rewritten only when Save is called. Every
 * change clears the three lists and rebuilds them from the working collection and the last search
 * result, rather than editing list items in place. Searches go to the shared WBWebServiceClient,
 * and results arrive later through its RetrievedActors event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

/*--------------------------------------------------------------------------*/

namespace WBDesignerProto4
{
    /*--------------------------------------------------------------------------*/

    public partial class WBPermissionsForm : UserControl
    {
        /*--------------------------------------------------------------------------*/

        WBPermissionMetaCollection _permissions;
        /// <summary>
        /// Working collection that every button edits; the lists and Save both read from it.
        /// </summary>
        WBPermissionMetaCollection _workingPermissions;

        /// <summary>
        /// Actors returned by the last search response; it starts empty, so the found list stays
        /// empty until a search completes.
        /// </summary>
        WBPermissionActorCollection _actors = new WBPermissionActorCollection();
        /// <summary>
        /// True means only chosen actors are allowed and false means all are; Save uses it to
        /// decide whether Allow entries are kept.
        /// </summary>
        bool _allowSelected;
        public bool AllowSelected
        {
            get { return _allowSelected; }
            set { _allowSelected = value; }
        }

        /*--------------------------------------------------------------------------*/

        public WBPermissionsForm(WBPermissionMetaCollection permissions)
        {
            InitializeComponent();

            _permissions = permissions;
            _workingPermissions = permissions.Clone();

            // The loading mask is hidden at start and is shown only while a search waits for its
            // response.
            LoadingDataMask.Visibility = Visibility.Collapsed;

            PleaseWaitMessage.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.PleaseWaitMessage;
            RadioButtonAllowAll.Content = WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowAll;
            RadioButtonAllowSelected.Content = WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowSelected;
            ExceptHeader.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.Except;
            QueryHeader.Text = WBInterfaceCultureVariables.WBICVPermissionsEditForm.QueryHeader;
            SearchButton.Content = WBInterfaceCultureVariables.WBICVPermissionsEditForm.SearchButton;

            Loaded += new RoutedEventHandler(WBPermissionsForm_Loaded);

            // At this point _actors is empty, so the first fill puts items only into the allowed
            // and denied lists.
            ResetLists();
            PopulateFields();
        }

        /*--------------------------------------------------------------------------*/

        void WBPermissionsForm_Loaded(object sender, RoutedEventArgs e)
        {
            // A single Allow entry is enough to select allow-selected mode. For example, {Deny A,
            // Allow B} gives true, while an empty collection or one with only Deny entries leaves
            // the field false and selects allow-all.
            foreach (WBPermissionMeta meta in _workingPermissions)
            {
                if (meta.PermissionType == WBPermissionType.Allow)
                {
                    _allowSelected = true;
                }
            }

            if (_allowSelected == false)
            {
                RadioButtonAllowAll.IsChecked = true;
            }
            else
            {
                RadioButtonAllowSelected.IsChecked = true;
            }
        }

        /*--------------------------------------------------------------------------*/

        public void Save()
        {
            WBPermissionMetaCollection newCollection = new WBPermissionMetaCollection();

            // The caller's collection is cleared first, so the result replaces its contents rather
            // than adding to them.
            _permissions.Clear();

            // In allow-all mode only non-Allow entries are kept: a working set of {Allow A, Deny
            // B} is saved as {Deny B}. The working collection itself is not filtered.
            if (_allowSelected == false)
            {
                foreach (WBPermissionMeta meta in _workingPermissions)
                {
                    if (meta.PermissionType != WBPermissionType.Allow)
                    {
                        newCollection.Add(meta);
                    }
                }
            }
            else
            {
                // In allow-selected mode every working entry is passed to AddRange.
                newCollection = _workingPermissions;
            }

            _permissions.AddRange(newCollection);
        }

        /*--------------------------------------------------------------------------*/

        int _pendingSearches;

        void GetActors()
        {
            string queryString = QueryTextBox.Text;

            // An empty query sends nothing and leaves both the mask and the pending count
            // unchanged.
            if (queryString != "")
            {
                WBWebServiceClient.GetActors(queryString);

                LoadingDataMask.Visibility = Visibility.Visible;

                // The handler is attached while searches are pending and detached when the last
                // response arrives, so it does not stay on the shared client.
                if (_pendingSearches++ == 0)
                    WBWebServiceClient.RetrievedActors += new EventHandler<WBWebResponse_GetActorsEventArgs>(WBWebServiceClient_RetrievedActors);
            }
        }

        /*--------------------------------------------------------------------------*/

        void WBWebServiceClient_RetrievedActors(object sender, WBWebResponse_GetActorsEventArgs e)
        {
            // With two searches in flight, the count goes from 0 to 1 (attach) and then from 1 to
            // 2. The first response takes it to 1 and the second takes it to 0, which detaches the
            // handler.
            if (--_pendingSearches == 0)
                WBWebServiceClient.RetrievedActors -= new EventHandler<WBWebResponse_GetActorsEventArgs>(WBWebServiceClient_RetrievedActors);

            // Each response replaces the previous actors, so when searches overlap, the lists show
            // whichever response arrived last.
            _actors = e.ActorCollection;

            ResetLists();
            PopulateFields();

            LoadingDataMask.Visibility = Visibility.Collapsed;
        }

        /*--------------------------------------------------------------------------*/

        void PopulateFields()
        {
            foreach (WBPermissionMeta meta in _workingPermissions)
            {
                // Only Allow and Deny entries are shown; any other permission type gets no list
                // item.
                switch (meta.PermissionType)
                {
                    case WBPermissionType.Allow:
                        {
                            ListBoxItem allowed = new ListBoxItem();
                            allowed.Content = meta.ActorName;
                            allowed.Tag = meta.ActorType;
                            AllowedActorsList.Items.Add(allowed);
                            break;
                        }
                    case WBPermissionType.Deny:
                        {
                            ListBoxItem denied = new ListBoxItem();
                            denied.Content = meta.ActorName;
                            denied.Tag = meta.ActorType;
                            DeniedActorsList.Items.Add(denied);
                            break;
                        }
                }
            }

            foreach (WBPermissionActor actor in _actors)
            {
                bool isNew = true;
                // An actor is left out of the found list when any working entry, allowed or
                // denied, has the same name, compared by exact string equality. For example, a
                // search returning A and B with a working Deny A shows only B.
                foreach (WBPermissionMeta meta in _workingPermissions)
                {
                    if (meta.ActorName == actor.ActorName)
                    {
                        isNew = false;
                        break;
                    }
                }

                if (isNew == true)
                {
                    ListBoxItem queried = new ListBoxItem();
                    queried.Content = actor.ActorName;
                    // The actor type is kept in Tag so that ToAllowedButton_Click and
                    // ToDeniedButton_Click can turn it back into a WBPermissionActorType.
                    queried.Tag = actor.ActorType;
                    FoundActorsList.Items.Add(queried);
                }
            }
        }

        /*--------------------------------------------------------------------------*/

        void ResetLists()
        {
            AllowedActorsList.Items.Clear();
            DeniedActorsList.Items.Clear();
            FoundActorsList.Items.Clear();
        }

        /*--------------------------------------------------------------------------*/

        void ToAllowedButton_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected in the found list, the click does nothing.
            if (FoundActorsList.SelectedItem != null)
            {
                WBPermissionMeta meta = new WBPermissionMeta();
                // The new entry takes its name from the item's text and its type from the Tag
                // parsed by WBHelper.TypeFromString. After the rebuild, the actor leaves the found
                // list because its name is now in the working collection.
                meta.ActorName = ((ListBoxItem)FoundActorsList.SelectedItem).Content.ToString();
                meta.PermissionType = WBPermissionType.Allow;
                meta.ActorType = (WBPermissionActorType)WBHelper.TypeFromString(((ListBoxItem)FoundActorsList.SelectedItem).Tag.ToString(), true, typeof(WBPermissionActorType));
                _workingPermissions.Add(meta);

                ResetLists();
                PopulateFields();

                // Adding an allowed actor switches to allow-selected mode, since in allow-all mode
                // Save would drop the new Allow entry.
                RadioButtonAllowSelected.IsChecked = true;
                _allowSelected = true;
            }
        }

        /*--------------------------------------------------------------------------*/

        void RemoveAllowedButton_Click(object sender, RoutedEventArgs e)
        {
            if (AllowedActorsList.SelectedItem != null)
            {
                // The working entry is looked up by the actor name shown in the item; if Find
                // returns null, nothing is changed.
                WBPermissionMeta meta = _workingPermissions.Find(((ListBoxItem)AllowedActorsList.SelectedItem).Content.ToString());

                if (meta != null)
                {
                    AllowedActorsList.Items.Remove(AllowedActorsList.SelectedItem);
                    // After the rebuild, the actor shows up in the found list again if it is part
                    // of the last search result.
                    _workingPermissions.Remove(meta);

                    ResetLists();
                    PopulateFields();
                }
            }
        }

        /*--------------------------------------------------------------------------*/

        void ToDeniedButton_Click(object sender, RoutedEventArgs e)
        {
            if (FoundActorsList.SelectedItem != null)
            {
                WBPermissionMeta meta = new WBPermissionMeta();
                meta.ActorName = ((ListBoxItem)FoundActorsList.SelectedItem).Content.ToString();
                // Save keeps Deny entries in both modes, so this path leaves the allow mode
                // unchanged.
                meta.PermissionType = WBPermissionType.Deny;
                meta.ActorType = (WBPermissionActorType)WBHelper.TypeFromString(((ListBoxItem)FoundActorsList.SelectedItem).Tag.ToString(), true, typeof(WBPermissionActorType));
                _workingPermissions.Add(meta);

                ResetLists();
                PopulateFields();
            }
        }

        /*--------------------------------------------------------------------------*/

        void RemoveDeniedButton_Click(object sender, RoutedEventArgs e)
        {
            if (DeniedActorsList.SelectedItem != null)
            {
                WBPermissionMeta meta = _workingPermissions.Find(((ListBoxItem)DeniedActorsList.SelectedItem).Content.ToString());

                if (meta != null)
                {
                    DeniedActorsList.Items.Remove(DeniedActorsList.SelectedItem);
                    _workingPermissions.Remove(meta);

                    ResetLists();
                    PopulateFields();
                }
            }
        }

        /*--------------------------------------------------------------------------*/

        void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            GetActors();
        }

        /*--------------------------------------------------------------------------*/

        void RadioButtonAllowAll_Checked(object sender, RoutedEventArgs e)
        {
            // Switching to allow-all does not remove Allow entries from the working collection.
            // Only Save filters them, so switching back before saving shows them again.
            _allowSelected = false;

            AllowSelectedMask.Visibility = Visibility.Visible;
        }

        /*--------------------------------------------------------------------------*/

        void RadioButtonAllowSelected_Checked(object sender, RoutedEventArgs e)
        {
            // Collapses the mask that allow-all mode shows.
            _allowSelected = true;

            AllowSelectedMask.Visibility = Visibility.Collapsed;
        }

        /*--------------------------------------------------------------------------*/
    }

    /*--------------------------------------------------------------------------*/
}
