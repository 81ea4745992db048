/*
 * Builds one row of a filter: a parameter drop-down filled from the parent form's tree nodes, an
 * operator drop-down with six comparison operators, and a value field. The row turns these into a
 * condition string for the parent form. The second constructor restores a saved condition by
 * matching its node name and operator text. The remove icon hands the row back to the parent form,
 * which removes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public partial class WBFilterControl : UserControl
    {
        /// <summary>
        /// Parent form that supplies the node list, the host window and row removal; GetValue reads
        /// its TreeNodeCollection by the same index as ParametersList.
        /// </summary>
        private WBFilterForm _parentFilterForm;

        #region Constructor

        //конструктор для создания условия
        public WBFilterControl(WBFilterForm parentFilterForm)
        {
            InitializeComponent();
            _parentFilterForm = parentFilterForm;
            // The value field shares the parent form's window, so it opens its editors there.
            ParameterValue.ParentWindow = _parentFilterForm.ParentWindow;

            RemoveConditionIcon.deletePath.Fill = new SolidColorBrush(Colors.Black);
            // The black fill and this handler are set up the same way in both constructors.
            RemoveConditionIcon.MouseLeftButtonDown += new MouseButtonEventHandler(RemoveConditionIcon_MouseLeftButtonDown);

            //очищаем список операторов
            OperatorsList.Items.Clear();

            //и заполняем его доступными операторами
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
            // The operators are added in a fixed order, so index 0, the default selection, is
            // Equals.
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));

            //устанавливаем оператор по умолчанию
            OperatorsList.SelectedIndex = 0;

            //если ссылка на родительскую форму корректна
            if (_parentFilterForm != null && _parentFilterForm.TreeNodeCollection != null &&
                _parentFilterForm.TreeNodeCollection.Count > 0)
            {
                ComboBoxItem uci;
                foreach (var tni in _parentFilterForm.TreeNodeCollection)
                {
                    uci = new ComboBoxItem();
                    uci.Content = tni.Title;
                    // Content shows the title, while Tag keeps the internal name that GetValue
                    // writes after "@".
                    uci.Tag = tni.InternalName;

                    // Items are added in collection order, so item i matches
                    // TreeNodeCollection[i]; GetValue depends on this.
                    ParametersList.Items.Add(uci);
                }

                //выбираем в списке первый параметр автоматически
                if (ParametersList.Items.Count > 0) ParametersList.SelectedIndex = 0;
            }
        }

        //конструктор для просмотра существующего условия
        public WBFilterControl(WBFilterForm parentFilterForm, string selectedNodeInternalName, 
            WBLookupConditionType selectedOperator, string parameterValue)
        {
            InitializeComponent();
            _parentFilterForm = parentFilterForm;

            // Same setup as the first constructor, followed by restoring the passed-in condition.
            ParameterValue.ParentWindow = _parentFilterForm.ParentWindow;

            RemoveConditionIcon.deletePath.Fill = new SolidColorBrush(Colors.Black);
            RemoveConditionIcon.MouseLeftButtonDown += new MouseButtonEventHandler(RemoveConditionIcon_MouseLeftButtonDown);

            //очищаем список операторов
            OperatorsList.Items.Clear();

            //и заполняем его доступными операторами
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.Equals));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.NotEquals));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterThan));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.GreaterOrEquals));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserThan));
            OperatorsList.Items.Add(CreateItemWithTypeValue(WBLookupConditionType.LesserOrEquals));

            //устанавливаем оператор по умолчанию
            OperatorsList.SelectedIndex = 0;

            //если ссылка на родительскую форму корректна
            if (_parentFilterForm != null)
            {
                // With no nodes, the parameter list stays empty and GetValue will return an empty
                // string.
                if (_parentFilterForm.TreeNodeCollection != null && _parentFilterForm.TreeNodeCollection.Count > 0)
                {
                    ComboBoxItem uci;
                    foreach (var tni in _parentFilterForm.TreeNodeCollection)
                    {
                        uci = new ComboBoxItem();
                        uci.Content = tni.Title;
                        uci.Tag = tni.InternalName;

                        ParametersList.Items.Add(uci);
                        // If several nodes share the name, the last one wins; if none matches, the
                        // check below falls back to the first item.
                        if (tni.InternalName == selectedNodeInternalName) 
                            ParametersList.SelectedIndex = ParametersList.Items.IndexOf(uci);
                    }

                    //выбираем в списке первый параметр автоматически
                    if (ParametersList.Items.Count > 0 && ParametersList.SelectedIndex == -1) 
                        ParametersList.SelectedIndex = 0;
                }

                //отображаем нужный оператор
                foreach (ComboBoxItem operatorItem in OperatorsList.Items)
                {
                    // Operators are matched by their display text, since the items carry no Tag;
                    // if nothing matches, Equals from index 0 stays selected.
                    if (operatorItem.Content.ToString() == selectedOperator.GetStringValue())
                    {
                        OperatorsList.SelectedItem = operatorItem;
                    }
                }

                //устанавливаем текущее значение в поле с текстом
                ParameterValue.InternalText = parameterValue;
            }
        }


        #endregion //Constructor



        #region Events

        //обработчик события нажатия на кнопку удаления условия
        private void RemoveConditionIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The parent form receives this instance and decides how the row is removed.
            if (_parentFilterForm != null) _parentFilterForm.RemoveFilterConditionControl(this);
        }

        #endregion //Events



        #region Private methods


        //создает новый пункт списка выпадающего меню, куда записывает оператор в текст
        private ComboBoxItem CreateItemWithTypeValue(WBLookupConditionType type)
        {
            ComboBoxItem uci = new ComboBoxItem();
            // The same text is shown in the list and written into the expression by GetValue.
            uci.Content = type.GetStringValue();
 
            return uci;
        }
        #endregion //Private methods



        #region Public methods


        //возвращает значение в виде строки
        public string GetValue()
        {
            // Stays empty when no parameter is selected, so the caller gets "" instead of a
            // condition.
            var result = "";

            string qt = "'";

            if (ParametersList.SelectedIndex > -1)
            {
                // The node's value type is read by list index, relying on the list and the
                // collection having the same order.
                if (_parentFilterForm.TreeNodeCollection[ParametersList.SelectedIndex].ValueType ==
                    WBValueType.Double || _parentFilterForm.TreeNodeCollection[ParametersList.SelectedIndex].ValueType ==
                    WBValueType.Int)
                {
                    // Double and Int values are written without quotes; every other type is
                    // wrapped in single quotes.
                    qt = "";
                }

                // For example, node "Age" of type Int with value 5 gives "@Age" + operator text +
                // "5"; node "Title" with value abc gives "@Title" + operator text + "'abc'". The
                // value is lookup-encoded first and then HTML-encoded.
                result += "@" + ((ComboBoxItem)ParametersList.SelectedItem).Tag.ToString() + ((ComboBoxItem)OperatorsList.SelectedItem).Content.ToString()
                    + qt + HttpUtility.HtmlEncode(WBHelper.EncodeLookupStringValue(ParameterValue.Text)) + qt;

                // Parentheses wrap each condition so several rows can be joined without ambiguity.
                result = "(" + result + ")";
            }

            return result;
        }

        #endregion //Public methods
    }
}
