using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Windows.Threading;
using System.Linq;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public partial class WBLookupTextArea : UserControl
    {
        
                private WBLookupReadOnlyTextBox _parentTextBox;
        private bool _isLookup;
        private WBLookupMeta _lookupToInsert;

        public WBWindow HostWindow;
        public bool IsTemporaryControl;
        public bool DisplayLookupIcon = true;

        //текст из редактора в виде строки
        public string Text
        {
            get { return GetText(); }
        }

        //признак наличия лукапа в тексте
        public bool IsLookup
        {
            get { return _isLookup; }
        }

        /// <summary>
        /// The parent text box is marked as in use from construction. Save and Cancel release it.
        /// </summary>
        public WBLookupTextArea(WBLookupReadOnlyTextBox parentTextBox, WBWindow hostWindow)
        {
            InitializeComponent();            

            _parentTextBox = parentTextBox;
            // Released again by Save, Cancel or the window button handlers.
            _parentTextBox.IsInUse = true;
            HostWindow = hostWindow;

            //получаем текст из текстового поля
            RenderText();

            //при первом построении не ставим на нужный контрол фокус
            RichTextBox.AutoFocus = false;         

            //добавляем обработчик для картинки в поле для ввода лукапа
            LookupButton.MouseLeftButtonDown += new MouseButtonEventHandler(LookupButton_MouseLeftButtonDown);

            //обработчик события загрузки, для того чтобы при вводе реализовать возможность сразу создания лукапа,
            //если они скрыты
            Loaded += new RoutedEventHandler(WBLookupTextArea_Loaded);
        }

      
        //переключатель отображения логотипа для лукапов
        public void ToggleLookupButtonDisplay(bool showLookupButton)
        {
            if (showLookupButton) LookupButton.Visibility = Visibility.Visible;
            else LookupButton.Visibility = Visibility.Collapsed;

            DisplayLookupIcon = showLookupButton;
        }
       

        //отображение текста в редакторе
        public void RenderText()
        {
            if (_parentTextBox != null)
            {
                //сбрасываем все предыдущие настройки в редакторе 
                RichTextBox.DP_ResetTextBox();

                SetRichTextBoxValue(_parentTextBox.InternalText);

                if (_parentTextBox.ActivityParameterEditForm != null)
                {
                    // A control is temporary when the parent text box does not show the text area.
                    // Its host window is hidden and only the lookup popup is used.
                    IsTemporaryControl = !_parentTextBox.ShowTextArea;

                    //ставим режим "только чтение" для режима вставки одного лукапа
                    if (_parentTextBox.ActivityParameterEditForm.ActivityTypeParameter != null &&
                        _parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.OneLookup)
                    {
                        // For single-lookup parameters, text is typed only through the lookup
                        // window.
                        RichTextBox.IsReadOnly = true;
                    }
                }

                //если это контрол для быстрого создания лукапа
                if (IsTemporaryControl && HostWindow != null) HostWindow.Visibility = Visibility.Collapsed;
                //иначе рисуем описание параметра под контролом
                //создаем высчитываем позиции для контрола описания отдельно в зависимости
                //от того, инициализировано ли это описание
                if (_parentTextBox.FieldDescription != null && 
                    _parentTextBox.FieldDescription.Trim() != "") Description.Text = _parentTextBox.FieldDescription;
                else
                {
                    // Without a description, the editor, filler and icon move up to row 1 so no
                    // empty row is left.
                    Description.Visibility = Visibility.Collapsed;
                    BackgroundFiller.SetValue(Grid.RowProperty, 1);
                    BackgroundFiller.SetValue(Grid.RowSpanProperty, 3);
                    RichTextBox.SetValue(Grid.RowProperty, 1);
                    RichTextBox.SetValue(Grid.RowSpanProperty, 3);
                    LookupButton.SetValue(Grid.RowProperty, 1);
                }
            }
        }

        //перерисовка текста
        public void RerenderText(bool closeAfterRerender)
        {
            RenderText();
            // Saving and closing happen only for temporary controls. Otherwise the text is just
            // re-rendered.
            if (closeAfterRerender)
            {
                if (IsTemporaryControl)
                {
                    Save();
                    // Save runs before Close, so the parent text box gets the editor text while
                    // the host still exists.
                    HostWindow.Close(); ;
                }
            }
        }

        //обработчик события загрузки
        private void WBLookupTextArea_Loaded(object sender, RoutedEventArgs e)
        {
            //если контрол создан для быстрого создания лукапа
            if (_parentTextBox.OpenLookupWindow)
            {
                //имитируем нажатие кнопки лукапа
                CreateLookup();
            }
        }

        //ставит на указанный RichTextBox необходимый текст, с учетом форматирования
        //такого как жирный текст, курсив,подчеркнутый, перенос строки, лукапы.
        //используется для программной установки текста для конкретного экземпляра класса RichTextBox
        public void SetRichTextBoxValue(string baseValue)
        {
            //декодирование исходной строки
            baseValue = HttpUtility.HtmlDecode(baseValue);

            //поиск лукапов в исходной строке
            var matches =
                Regex.Matches(baseValue,
                              @"\[€L:?([0-9a-fA-F]){8}(-([0-9a-fA-F]){4}){3}-([0-9a-fA-F]){12}}?\]");


            //формирование общего списка строк и лукапов для последующей вставки в RichTextBox
            if (matches.Count == 0)
            {
                // With no references, the whole decoded text goes in as one string.
                baseValue = WBHelper.DecodeLookupStringValue(baseValue);
                RichTextBox.InsertString(baseValue);
                return;
            }

            // The text is split into an ordered list of plain strings and lookup controls, then
            // inserted in that order so lookups keep their position in the text.
            string orString = baseValue;
            var orList = new List<object>();
            int lastIndex = 0;

            foreach (Match m in matches)
            {
                // Take the plain text between the previous reference (or the start) and this
                // match. This relies on lastIndex having been moved past the previous reference,
                // so matches are consumed in order.
                orList.Add(orString.Substring(lastIndex, m.Index - lastIndex));
                lastIndex = m.Index;

                var lookupItemIdString =
                    orString.Substring(m.Index, m.Length);

                // The prefix (with or without its colon), brace and bracket are stripped; the rest
                // must parse as a Guid or the constructor throws.
                lookupItemIdString = lookupItemIdString.Replace("[€L:", "").Replace("[€L", "");
                lookupItemIdString = lookupItemIdString.Replace("]", "").Replace("}", "");

                // The Guid constructor accepts the hyphenated 36-character form left after
                // stripping.
                var lookupItemId =
                    new Guid(lookupItemIdString);

                if (lookupItemId != Guid.Empty)
                {
                    var lookupMeta =
                        WBWorkflowManager.LookupMetaCollection.FindLookup(lookupItemId);

                    if (lookupMeta != null)
                    {
                        // Set only when a reference resolves to a known lookup. CreateLookup uses
                        // this flag to decide whether to pass the existing lookup to the window.
                        _isLookup = true;

                        // Each resolved lookup is bound to this text box's entity selector and
                        // edit form, so its editing window and root path refer to the right
                        // parameter.
                        lookupMeta.EntityMeta = _parentTextBox.ActivityEntitySelectorMetaDescription;

                        if (_parentTextBox.ActivityParameterEditForm != null)
                            lookupMeta.DataType =
                                _parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType;

                        //настройка rootpath параметра для лукапа
                        SetRootPathToParameterValue(lookupMeta);

                        lookupMeta.ActivityParameterEditForm = _parentTextBox.ActivityParameterEditForm;
                        lookupMeta.HostTextBox = _parentTextBox;

                        WBLookupControl newLookupControl = new WBLookupControl(lookupMeta);
                        orList.Add(newLookupControl);

                        // Advance past the whole reference. If the lookup is not found, lastIndex
                        // stays at the match start, so the reference is kept as plain text in the
                        // next segment.
                        lastIndex = lastIndex + m.Length;
                    }
                }
                else
                {
                    // An all-empty id is dropped from the text: the whole reference is skipped and
                    // no control is inserted.
                    lastIndex = lastIndex + m.Length;
                }
            }

            // Append any text after the last reference; when the text ends with a reference,
            // nothing is added.
            if (lastIndex < orString.Length)
            {
                var lastString =
                    orString.Substring(lastIndex);
                orList.Add(lastString);
            }

            // Plain segments are decoded here, after splitting, so encoded characters cannot be
            // mistaken for reference syntax.
            foreach (var o in orList)
            {
                if (o is string)
                {
                    RichTextBox.InsertString
                        (WBHelper.DecodeLookupStringValue((string)o));
                }
                else if (o is WBLookupControl)
                {
                    RichTextBox.InsertObject(true, (WBLookupControl)o);
                }
            }
        }

        //настройка rootpath параметра для лукапа
        private void SetRootPathToParameterValue(WBLookupMeta lookupMeta)
        {
            // The root path is rewritten only when the text box has an entity selector; otherwise
            // the lookup keeps its given type and path.
            if (_parentTextBox.ActivityEntitySelectorMetaDescription != null)
            {
                //настройка указателя на то, что лукап указывает на сущность из Entity Selector
                lookupMeta.Type = WBLookupType.Custom;

                string[] parameterRootPath = null;
 
                // A null RootPath leaves the path unchanged.
                if (lookupMeta.EntityMeta.RootPath != null)
                {
                    //получаем путь для родительского параметра по его id его контрола
                    parameterRootPath = lookupMeta.EntityMeta.RootPath.Split('/');
                }


                if (parameterRootPath != null && parameterRootPath.Length > 0)
                {
                    for (int i = 0; i < parameterRootPath.Length; i++)
                    {
                        // A segment starting with "@" names a parameter control. It is replaced by
                        // that control's path, and an empty result keeps the original segment.
                        if (parameterRootPath[i].StartsWith("@"))
                        {
                            string parameterPath = _parentTextBox.ActivityParameterEditForm.ParentActivityEditForm.GetPathFromParameterControl
                                (parameterRootPath[i].Remove(0, 1));
                            if (parameterPath != "")
                                parameterRootPath[i] = parameterPath;
                        }
                    }

                    // The path is rebuilt with a leading "/" before each non-empty segment. For
                    // example, "a//@p" with @p resolving to "x/y" becomes "/a/x/y". It goes into the
                    // lookup's own copy of the description, so the text box's keeps its "@" segments.
                    lookupMeta.EntityMeta = lookupMeta.EntityMeta.Clone();
                    lookupMeta.EntityMeta.RootPath = "";

                    for (int i = 0; i < parameterRootPath.Length; i++)
                    {
                        if (parameterRootPath[i] != "")
                            lookupMeta.EntityMeta.RootPath += "/" + parameterRootPath[i];
                    }
                }
            }
        }

        //создание лукапа и открытие окна для его редактирования
        private void CreateLookup()
        {
            // The new lookup is flagged as newly created, so ButtonOk inserts it into the editor
            // only if the window marks it ready.
            WBLookupMeta lookupMeta = new WBLookupMeta();
            lookupMeta.IsNewlyCreated = true;
            lookupMeta.Type = WBLookupType.WSS;

            lookupMeta.EntityMeta = _parentTextBox.ActivityEntitySelectorMetaDescription;
            _lookupToInsert = lookupMeta;
            _lookupToInsert.ActivityParameterEditForm = _parentTextBox.ActivityParameterEditForm;
            // Without an edit form there is no parameter type to check, so the generic lookup
            // window is always opened.
            if (_parentTextBox.ActivityParameterEditForm != null)
            {
                _lookupToInsert.DataType =
                    _parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType;

                //настройка rootpath параметра для лукапа
                SetRootPathToParameterValue(_lookupToInsert);

                //если параметр может принимать любые параметры
                if (_parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType !=
                    WBActivityParameterDataType.NoLookups)
                {
                    //создаем новое окно для последующего всплытия
                    //создаем его дочерним для того окна, которое идет перед ним вдоль хронологии окна

                    WBWindowMetaDescription windowMeta = new WBWindowMetaDescription();
                    // Width and height of -1 and position 0,0 are passed on to the window as they
                    // stand.
                    windowMeta.Height = -1;
                    windowMeta.Width = -1;
                    windowMeta.PositionX = 0;
                    windowMeta.PositionY = 0;
                    //выбираем тип окна
                    //если параметр для списков или лукапов
                    if (_parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.ManyLookups || 
                        _parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.OneLookup)
                    {
                        windowMeta.ContentType = WBWindowContentType.LookupForm;
                        windowMeta.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName;
                    }
                    else if (_parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.Filter)
                    {
                        windowMeta.ContentType = WBWindowContentType.FilterForm;
                        windowMeta.Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.FilterWindowName;
                    }

                    //передаем в окно выбранный лукап, если параметр рассчитан на выбор одного лукапа и
                    //есть лукапы в тексте родительского параметра
                    if (_isLookup &&
                        (_parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.OneLookup || 
                        _parentTextBox.ActivityParameterEditForm.ActivityTypeParameter.DataType ==
                        WBActivityParameterDataType.Filter))
                    {
                        //получаем лукап из текста родительского текстового поля
                        var parameterLookupMeta =
                            RichTextBox.DP_GetLookupMeta();

                        if (parameterLookupMeta != null)
                        {
                            parameterLookupMeta.IsNewlyCreated = false;
                            windowMeta.DependencyObject = parameterLookupMeta;

                            // Clearing this prevents ButtonOk from inserting a second lookup
                            // control next to the edited one.
                            _lookupToInsert = null;
                        }
                    }
                    else
                    {
                        windowMeta.DependencyObject = _lookupToInsert;                        
                    }

                    //информируем окно, что оно порожденное окно из лукапа
                    WBWindow window = new WBWindow(windowMeta, true, HostWindow);

                    // The OK and Cancel handlers decide whether the lookup is inserted and whether
                    // a temporary editor is saved and closed.
                    window.ButtonOk.MouseLeftButtonDown += ButtonOk_MouseLeftButtonDown;
                    window.ButtonCancel.MouseLeftButtonDown += ButtonCancel_MouseLeftButtonDown;

                    window.ClickedButton += window_ClickedButton;

                    ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(window);
                }
            }
            else
            {
                //создаем новое окно для последующего всплытия
                //создаем его дочерним для того окна, которое идет перед ним вдоль хронологии окна
                WBWindow window = new WBWindow(
                    new WBWindowMetaDescription
                    {
                        Height = -1,
                        Width = -1,
                        PositionX = 0,
                        PositionY = 0,
                        ContentType = WBWindowContentType.LookupForm,
                        DependencyObject = _lookupToInsert,
                        Title = WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName
                    }, true, HostWindow);

                window.ButtonOk.MouseLeftButtonDown += ButtonOk_MouseLeftButtonDown;
                window.ButtonCancel.MouseLeftButtonDown += ButtonCancel_MouseLeftButtonDown;

                window.ClickedButton += window_ClickedButton;

                ((Page)Application.Current.RootVisual).WindowsPlane.Children.Add(window);
            }
        }

        //обработчик события нажатия кнопки в окне
        void window_ClickedButton(object sender, WBWindowButtonClickedEventArgs e)
        {
            //если для того, чтобы создать лукап необходимо было создавать временный контрол,
            //далее нужно снять все задействования с текстового поля
            if (IsTemporaryControl) _parentTextBox.IsInUse = false;
        }

        //обработчик события нажатия кнопки отмена
        private void ButtonCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //если для того, чтобы создать лукап необходимо было создавать временный контрол
            if (IsTemporaryControl)
            {
                _parentTextBox.IsInUse = false;
                HostWindow.CloseByCancel();
            }
        }
        
        
        
        
        //обработчик события нажатия кнопки добавления лукапа
        private void LookupButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled keeps it from also reaching the editor under the icon.
            e.Handled = true;
           
            CreateLookup();
        }



        //обработчик события нажатия кнопки ок
        void ButtonOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //если лукап должен был создаться в текстовом редакторе, то создаем
            if (_lookupToInsert != null && _lookupToInsert.IsNewlyCreated && _lookupToInsert.IsReady)
            {
                _lookupToInsert.IsNewlyCreated = false;
                _lookupToInsert.HostTextBox = _parentTextBox;

                //вставляем лукап в текстовое поле
                WBLookupControl lookupControl = new WBLookupControl(_lookupToInsert);                
                RichTextBox.InsertObject(true, lookupControl);
                _isLookup = true;
            }

            //сохраняем состояние редактора и закрываем его
            if (IsTemporaryControl)
            {
                Save();
                HostWindow.Close();
            }
        }




        //получает строковое представление текста из редактора
        private string GetText()
        {
            return RichTextBox.DP_GetContentAsString();
        }



        //сохраняет изменения из редактора
        public void Save()
        {
            //получаем строку из текста контрола
            _parentTextBox.InternalText = GetText();
            _parentTextBox.IsInUse = false;
        }



        //закрывает редактор без сохранения изменений
        public void Cancel()
        {
            _parentTextBox.IsInUse = false;
        }
    }
}
