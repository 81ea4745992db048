using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace WBDesignerProto4
{
    /// <summary>
    /// Klasa przechowuj¿a wyra¿enia wykorzystywane w interfejsie u¿ytkownika.
    /// </summary>
    public static class WBInterfaceCultureVariables
    {
        /// <summary>
        /// Set only by Update and RevertToDefault; the property exposes it read-only. It holds ""
        /// until one of them runs.
        /// </summary>
        private static string _saveWorkflowButtonLabel = "";
        /// <summary>
        /// Pobiera tekst wyra¿enia do wykorzystania jako etykieta przycisku do zapisu workflow.
        /// </summary>
        public static string SaveWorkflowButtonLabel { get { return _saveWorkflowButtonLabel; } }

        private static string _loadWorkflowButtonLabel = "";
        /// <summary>
        /// Pobiera tekst wyra¿enia do wykorzystania jako etykieta przycisku do wczytania workflow.
        /// </summary>
        public static string LoadWorkflowButtonLabel { get { return _loadWorkflowButtonLabel; } }

        private static string _associateWorkflowButtonLabel = "";
        /// <summary>
        /// Pobiera tekst wyra¿enia do wykorzystania jako etykieta przycisku do asocjacji workflow.
        /// </summary>
        public static string AssociateWorkflowButtonLabel { get { return _associateWorkflowButtonLabel; } }

        /// <summary>
        /// Shared by every dialog that shows an OK button, since it is static.
        /// </summary>
        private static string _okButtonLabel = "";
        /// <summary>
        /// Pobiera tekst wyra¿enia do wykorzystania jako etykieta przycisku OK.
        /// </summary>
        public static string OkButtonLabel { get { return _okButtonLabel; } }

        private static string _cancelButtonLabel = "";
        /// <summary>
        /// Pobiera tekst wyra¿enia do wykorzystania jako etykieta przycisku Anuluj.
        /// </summary>
        public static string CancelButtonLabel { get { return _cancelButtonLabel; } }
        
        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Formularzem Edycji Stanu.
        /// </summary>
        public struct WBICVStateEditForm
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla nazwy.
            /// </summary>
            public static string NameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla opis.
            /// </summary>
            public static string DescriptionLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza.
            /// </summary>
            public static string WindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla przycisku edytuj uprawnienia pól.
            /// </summary>
            public static string FieldPermissionsButton { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Formularzem Edycji Akcji.
        /// </summary>
        public struct WBICVActionEditForm
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla nazwy.
            /// </summary>
            public static string NameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla opisu.
            /// </summary>
            public static string DescriptionLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza.
            /// </summary>
            public static string WindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla przycisku edytuj uprawnienia.
            /// </summary>
            public static string PermissionsButton { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla przycisku edytuj aktywnoœci.
            /// </summary>
            public static string ActivitiesButton { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza parametrów akcji.
            /// </summary>
            public static string ParametersButton { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Diagramem Aktywnoœci.
        /// </summary>
        public struct WBICVActivityDiagramForm
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa okna diagramu aktywnoœci.
            /// </summary>
            public static string ActivityDiagramWindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa okna edycji aktywnoœci.
            /// </summary>
            public static string WindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta przycisku do usuniêcia aktywnoœci.
            /// </summary>
            public static string RemoveActivityButtonLabel { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z etykietami kierunków parametrów dla wywo³ania aktywnoœci.
        /// </summary>
        public struct WBICVActivityParameterEditFormDirectionLabel
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla kierunku wejœciowego (in).
            /// </summary>
            public static string InputText { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla kierunku wyjœciowego (out).
            /// </summary>
            public static string OutputText { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Formularzami Edycji Parametru Workflow.
        /// </summary>
        public struct WBICVWorkflowParameterEditForm
        {
            /// <summary>
            /// Struktura przechowuje wyra¿enia zwi¹zane z t³umaczeniem dla formularza edycji parametru (Formularz edycji parametru).
            /// Wyra¿enia widoczne s¹ na wykorzystywanym ekranie w polu "typ".
            /// </summary>
            public struct WBICVWorkflowParameterType
            {
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla typu ci¹goznaczny.
                /// </summary>
                public static string TypeString { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla typu ca³kowitoliczbowy.
                /// </summary>
                public static string TypeInt { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla typu liczbowy.
                /// </summary>
                public static string TypeReal { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla typu logiczny.
                /// </summary>
                public static string TypeBool { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla typu data i czas.
                /// </summary>
                public static string TypeDateTime { get; set; }
            }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa listy formularzy parametru.
            /// </summary>
            public static string ParametersListWindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa etykiety do dodawania nowego parametru.
            /// </summary>
            public static string NameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa etykiety do dodawania nowego parametru.
            /// </summary>
            public static string NewParameterLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta opisu.
            /// </summary>
            public static string DescriptionLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta typu parametru.
            /// </summary>
            public static string TypeLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako okna formularza edycji parametru.
            /// </summary>
            public static string WindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako potwierdzenie usuniêcia parametru.
            /// </summary>
            public static string RemoveConfirmationMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako tekst informacyjny.
            /// </summary>
            public static string ManageParametersLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza parametrów akcji.
            /// </summary>
            public static string ActionParametersWindowName { get; set; }

        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Formularzem Edycji Uprawnieñ.
        /// </summary>
        public struct WBICVPermissionsEditForm
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza uprawnieñ.
            /// </summary>
            public static string WindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako tekst wyœwietlany podczas pobierania danych.
            /// </summary>
            public static string PleaseWaitMessage { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania na etykiecie przycisku wyszukiwania.
            /// </summary>
            public static string SearchButton { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta zapytania.
            /// </summary>
            public static string QueryHeader { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta pozwolenia dla wszystkich.
            /// </summary>
            public static string AllowAll { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta nieokreœlonego pozwolenia dla wszystkich.
            /// </summary>
            public static string AllowSelected { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta pozwolenia dla wszystkich za wyj¹tkiem kontrolek filtruj¹cych.
            /// </summary>
            public static string Except { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta nazwy zastosowania grup.
            /// </summary>
            public static string AllowLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta nazwy zabronienia grup.
            /// </summary>
            public static string DenyLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta przycisku do zmiany uprawnienia.
            /// </summary>
            public static string ChangeButtonLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta kolumny nazwy pola.
            /// </summary>
            public static string ColumnNameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta pozwolenia dla wszystkich.
            /// </summary>
            public static string AllowAllText { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Elementami Listy.
        /// </summary>
        public struct WBICVSLookupEditForm
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta nazwy.
            /// </summary>
            public static string NameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta operatora.
            /// </summary>
            public static string OperatorLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta okna listy.
            /// </summary>
            public static string LookupWindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta okna filtra.
            /// </summary>
            public static string FilterWindowName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta przycisku do usuniêcia.
            /// </summary>
            public static string RemoveButtonLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako tekst wyœwietlany podczas pobierania danych.
            /// </summary>
            public static string DataAcquiringMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako tekst informacyjny.
            /// </summary>
            public static string ContainerSelectedInformation { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako tekst informacyjny.
            /// </summary>
            public static string FilterableElementSelectedInformation { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z Formularzem Edycji W³aœciwoœci Workflow.
        /// </summary>
        public struct WBICVWorkflowProperties        
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta nazwy.
            /// </summary>
            public static string NameLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta opisu.
            /// </summary>
            public static string DescriptionLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta metody inicjalizacji.
            /// </summary>
            public static string InitializationMethodLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta metody inicjalizacji bia³¹ list¹.
            /// </summary>
            public static string InitializationMethod_ManualLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta metody inicjalizacji przy nadawaniu nowego elementu.
            /// </summary>
            public static string InitializationMethod_OnNewItemLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta metody inicjalizacji przy zmianie elementu.
            /// </summary>
            public static string InitializationMethod_OnItemChangedLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla formularza w³aœciwoœci Workflow.
            /// </summary>
            public static string WindowName { get; set; }
        }
        
        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z komunikatami dialogowymi.
        /// </summary>
        public struct WBICVMessages
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla stanu z akcjami.
            /// </summary>
            public static string StateWithActionsDeleteConfirmationMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla stanu bez akcji.
            /// </summary>
            public static string StateWithoutActionsDeleteConfirmationMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla potwierdzenie usuniêcia akcji.
            /// </summary>
            public static string ActionDeleteConfirmationMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania dla potwierdzenie opuszczenia do SharePoint'a.
            /// </summary>
            public static string ExitToSharePointConfirmationMessage { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla przycisku 'Szczegó³y'.
            /// </summary>
            public static string DetailsButtonLabel { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta dla przycisku 'Zamknij'.
            /// </summary>
            public static string CloseButtonLabel { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z walidacj¹ workflow.
        /// </summary>
        public struct WBICVValidationMessages
        {
            /// <summary>
            /// Struktura przechowuje wyra¿enia zwi¹zane z walidacj¹ pola.
            /// </summary>
            public struct WBICVFieldValidation
            {
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d walidacji pola.
                /// </summary>
                public static string FieldValidationError { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d pustej wartoœci dla pola.
                /// </summary>
                public static string FieldValueNullError { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d liczby powi¹zañ pola.
                /// </summary>
                public static string BindingCountError { get; set; }
                
                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d braku wybranego wêz³a w drzewie.
                /// </summary>
                public static string NoTreeNodeSelectedValidationError { get; set; }

                /// <summary>
                /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d wybranego wêz³a w drzewie.
                /// </summary>
                public static string InvalidTreeNodeSelectedValidationError { get; set; }
            }

            /// <summary>
            /// Struktura przechowuje wyra¿enia zwi¹zane z walidacj¹ stanu.
            /// </summary>
            public struct WBICVStateValidation
            {
                /// <summary>
                /// Struktura przechowuje nag³ówki wyra¿eñ zwi¹zanych z walidacj¹ stanu.
                /// </summary>
                public struct WBICVHeaders
                {
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla stanu z domyœln¹ nazw¹
                    /// </summary>
                    public static string StateWithDefaultName { get; set; }

                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla stanu bez akcji.
                    /// </summary>
                    public static string StateWithoutActions { get; set; }
                    
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla stanu bez akcji przychodz¹cych.
                    /// </summary>
                    public static string StateWithoutInboundActions { get; set; }

                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla stanu bez akcji wychodz¹cych.
                    /// </summary>
                    public static string StateWithoutOutboundActions { get; set; }

                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla workflow bez stanów.
                    /// </summary>
                    public static string NoStates { get; set; }
                }

                /// <summary>
                /// Struktura przechowuje wiadomoœci wyra¿eñ zwi¹zanych z walidacj¹ stanu.
                /// </summary>
                public struct WBICVMessages
                {
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla stanu z domyœln¹ nazw¹
                    /// </summary>
                    public static string StateWithDefaultName { get; set; }
                    
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla stanu bez akcji.
                    /// </summary>
                    public static string StateWithoutActions { get; set; }
                    
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla stanu bez akcji przychodz¹cych.
                    /// </summary>
                    public static string StateWithoutInboundActions { get; set; }

                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla stanu bez akcji wychodz¹cych.
                    /// </summary>
                    public static string StateWithoutOutboundActions { get; set; }

                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla workflow bez stanów.
                    /// </summary>
                    public static string NoStates { get; set; }
                }
            }

            /// <summary>
            /// Struktura przechowuje wyra¿enia zwi¹zane z walidacj¹ akcji.
            /// </summary>
            public struct WBICVActionValidation
            {
                /// <summary>
                /// Struktura przechowuje nag³ówki wyra¿eñ zwi¹zanych z walidacj¹ akcji.
                /// </summary>
                public struct WBICVHeaders
                {
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nag³ówek dla akcji z domyœln¹ nazw¹
                    /// </summary>
                    public static string ActionWithDefaultName { get; set; }
                }

                /// <summary>
                /// Struktura przechowuje wiadomoœci wyra¿eñ zwi¹zanych z walidacj¹ akcji.
                /// </summary>
                public struct WBICVMessages
                {
                    /// <summary>
                    /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako wiadomoœæ dla akcji z domyœln¹ nazw¹
                    /// </summary>
                    public static string ActionWithDefaultName { get; set; }
                }
            }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z komunikatami wyœwietlanymi podczas pracy z Designer'em.
        /// </summary>
        public struct WBICVDesignerMessages
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania podczas wczytywania Workflow.
            /// </summary>
            public static string WorkflowLoading { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas wczytywania Workflow.
            /// </summary>
            public static string WorkflowLoadingError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania podczas zapisywania Workflow.
            /// </summary>
            public static string WorkflowSaving { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas zapisywania Workflow.
            /// </summary>
            public static string WorkflowSavingError { get; set; }


            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania podczas asocjacji Workflow.
            /// </summary>
            public static string WorkflowAssociating { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako potwierdzenie asocjacji Workflow.
            /// </summary>
            public static string WorkflowAssociatingSuccess { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas asocjacji Workflow.
            /// </summary>
            public static string WorkflowAssociatingError { get; set; }


            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako ogólny b³¹d podczas przetwarzania Workflow.
            /// </summary>
            public static string WorkflowParsingError { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania pól z Ÿród³a danych.
            /// </summary>
            public static string WorkflowGetFieldsError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas przetwarzania pól ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowParseFieldsError { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania aktorów ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowGetActorsError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas przetwarzania aktorów ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowParseActorsError { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania w³aœciwoœci ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowGetPropertiesError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas przetwarzania w³aœciwoœci ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowParsePropertiesError { get; set; }


            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania aktywnoœci ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowGetActivitiesError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania aktywnoœci ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowParseActivitiesError { get; set; }
            
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas pobierania list ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowGetLookupNodesError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d podczas przetwarzania list ze Ÿród³a danych.
            /// </summary>
            public static string WorkflowParseLookupNodesError { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d informuj¹cy, ¿e link nie posiada identyfikatora.
            /// </summary>
            public static string NoBaseIDError { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d informuj¹cy, ¿e wersja serwera i interfejsu s¹ niezgodne.
            /// </summary>
            public static string IncompatibileServerVersion { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako b³¹d asocjacji workflow.
            /// </summary>
            public static string CannotAssociateWorkflow { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z domyœlnymi nazwami dla nowych obiektów.
        /// </summary>
        public struct WBICVDefaultObjectNames
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla stanu.
            /// </summary>
            public static string NewStateName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla akcji.
            /// </summary>
            public static string NewActionName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla parametru workflow.
            /// </summary>
            public static string NewWorkflowParameterName { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa stanu pocz¹tkowego.
            /// </summary>
            public static string StartStateName { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa stanu koñcowego.
            /// </summary>
            public static string EndStateName { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla workflow.
            /// </summary>
            public static string WorkflowName { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla listy.
            /// </summary>
            public static string LookupName { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako nazwa domyœlna dla filtra.
            /// </summary>
            public static string FilterName { get; set; }
        }

        /// <summary>
        /// Struktura przechowuje wyra¿enia zwi¹zane z etykietami narzêdzi.
        /// </summary>
        public struct WBICVToolTips
        {
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do dodawania nowego stanu.
            /// </summary>
            public static string NewStateIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do dodawania nowej akcji.
            /// </summary>
            public static string NewActionIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do zarz¹dzania parametrami workflow.
            /// </summary>
            public static string WorkflowParametersIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do zapisu workflow.
            /// </summary>
            public static string SaveIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do wczytywania workflow.
            /// </summary>
            public static string LoadIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do asocjacji workflow.
            /// </summary>
            public static string AssociateIcon { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do edycji w³aœciwoœci workflow.
            /// </summary>
            public static string PropertiesIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do walidacji workflow.
            /// </summary>
            public static string ValidateIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do powrotu do listingu workflow.
            /// </summary>
            public static string BackToListIcon { get; set; }


            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do dodawania akcji ze stanu.
            /// </summary>
            public static string State_NewActionIcon { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do usuwania stanu.
            /// </summary>
            public static string State_DeleteIcon { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do edycji stanu.
            /// </summary>
            public static string State_EditIcon { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do usuwania akcji.
            /// </summary>
            public static string Action_DeleteIcon { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do edycji akcji.
            /// </summary>
            public static string Action_EditIcon { get; set; }

            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do usuwania aktywnoœci.
            /// </summary>
            public static string Activity_RemoveButton { get; set; }
            
            /// <summary>
            /// Pobiera lub ustawia tekst wyra¿enia do wykorzystania jako etykieta narzêdzia do usuwania list.
            /// </summary>
            public static string Lookup_RemoveButton { get; set; }

        }

        /// <summary>
        /// Struktura przechowuje tytu³y etykiet dla enumeratorów.
        /// </summary>
        public struct WBICVEnumTitles
        {
            /// <summary>
            /// Struktura przechowuje tytu³y etykiet dla enumeratora typu akcji na liœcie dla kontrolki list.
            /// </summary>
            public struct WBICV_WBListFieldActionType
            {
                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu DISPLAY.
                /// </summary>
                public static string Display;

                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu EDIT.
                /// </summary>
                public static string Edit;
            }
            
            /// <summary>
            /// Struktura przechowuje tytu³y etykiet dla enumeratora logicznego operatora dla filtrów w kontrolce list.
            /// </summary>
            public struct WBICV_WBLookupConditionLogicalOperator
            {
                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu AND.
                /// </summary>
                public static string And;

                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu OR.
                /// </summary>
                public static string Or;
            }
            
            /// <summary>
            /// Struktura przechowuje tytu³y etykiet dla enumeratora typu wyniku walidacji w WorkflowDesigner'ze
            /// </summary>
            public struct WBICV_WBWorkflowValidationResultType
            {
                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu błąd.
                /// </summary>
                public static string Error;

                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu wiadomość.
                /// </summary>
                public static string Message;

                /// <summary>
                /// Pobiera lub ustawia tytu³ etykiety dla typu ostrzeżenie.
                /// </summary>
                public static string Warning;
            }
        }

        /// <summary>
        /// Appended to form field labels only, e.g. "Opis" becomes "Opis:".
        /// </summary>
        private const string DEFAULT_LABEL_DELIMITER = ":";
        /// <summary>
        /// Aktualizuje wartoœci wyra¿eñ u¿ytych w WorkflowDesigner'ze.
        /// </summary>
        /// <param name="variables">Lista wszystkich zmiennych u¿ytych w WorkflowDesigner'ze.</param>
        public static void Update(List<DictionaryEntry> variables)
        {
            // Every Update starts from the built-in Polish texts, so the fields reset there show
            // the Polish default whenever the list has no entry for their key.
            RevertToDefault();
            
            // Entries are applied in list order, so when a key occurs more than once the last
            // entry wins. An empty list leaves only what RevertToDefault set.
            foreach (DictionaryEntry variable in variables)
            {
                // Keys match without regard to letter case, so "sef_lbl_name" and "SEF_LBL_NAME"
                // select the same text. A null Key or a null Value throws NullReferenceException
                // at ToString and stops the loop, leaving the entries before it applied.
                switch (variable.Key.ToString().ToUpper())
                {
                    case "INT_BTN_SAVE":
                        WBInterfaceCultureVariables._saveWorkflowButtonLabel = variable.Value.ToString();
                        break;
                    case "INT_BTN_LOAD":
                        WBInterfaceCultureVariables._loadWorkflowButtonLabel = variable.Value.ToString();
                        break;
                    case "INT_BTN_ASSO":
                        WBInterfaceCultureVariables._associateWorkflowButtonLabel = variable.Value.ToString();
                        break;
                    case "INT_TIP_STATE":
                        WBInterfaceCultureVariables.WBICVToolTips.NewStateIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_ACTION":
                        WBInterfaceCultureVariables.WBICVToolTips.NewActionIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_PARAMETERS":
                        WBInterfaceCultureVariables.WBICVToolTips.WorkflowParametersIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_SAVE":
                        WBInterfaceCultureVariables.WBICVToolTips.SaveIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_LOAD":
                        WBInterfaceCultureVariables.WBICVToolTips.LoadIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_ASSOCIATE":
                        WBInterfaceCultureVariables.WBICVToolTips.AssociateIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_VALIDATE":
                        WBInterfaceCultureVariables.WBICVToolTips.ValidateIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_PROPERTIES":
                        WBInterfaceCultureVariables.WBICVToolTips.PropertiesIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_BACK":
                        WBInterfaceCultureVariables.WBICVToolTips.BackToListIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_STATEEDITICON":
                        WBInterfaceCultureVariables.WBICVToolTips.State_EditIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_STATEDELETEICON":
                        WBInterfaceCultureVariables.WBICVToolTips.State_DeleteIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_STATENEWACTIONICON":
                        WBInterfaceCultureVariables.WBICVToolTips.State_NewActionIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_ACTIONEDITICON":
                        WBInterfaceCultureVariables.WBICVToolTips.Action_EditIcon = variable.Value.ToString();
                        break;
                    case "INT_TIP_ACTIONDELETEICON":
                        WBInterfaceCultureVariables.WBICVToolTips.Action_DeleteIcon = variable.Value.ToString();
                        break;
                    case "INT_BTN_OK":
                        WBInterfaceCultureVariables._okButtonLabel = variable.Value.ToString();
                        break;
                    case "INT_BTN_CANCEL":
                        WBInterfaceCultureVariables._cancelButtonLabel = variable.Value.ToString();
                        break;
                    case "SEF_LBL_NAME":
                        // Form labels get the delimiter appended here, so the text source holds
                        // the bare word, e.g. "Nazwa" becomes "Nazwa:". Buttons, headers and
                        // messages are stored without it.
                        WBInterfaceCultureVariables.WBICVStateEditForm.NameLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "SEF_LBL_DESC":
                        WBInterfaceCultureVariables.WBICVStateEditForm.DescriptionLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "SEF_LBL_PERMISSIONS":
                        WBInterfaceCultureVariables.WBICVStateEditForm.FieldPermissionsButton = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITSTATEWINDOW":
                        WBInterfaceCultureVariables.WBICVStateEditForm.WindowName = variable.Value.ToString();
                        break;
                    case "INT_LBL_CLOSEBUTTONLABEL":
                        WBInterfaceCultureVariables.WBICVMessages.CloseButtonLabel = variable.Value.ToString();
                        break;
                    case "INT_LBL_DETAILSBUTTONLABEL":
                        WBInterfaceCultureVariables.WBICVMessages.DetailsButtonLabel = variable.Value.ToString();
                        break;
                    case "AEF_LBL_NAME":
                        // Same delimiter rule as the state form: the stored label ends with ":".
                        WBInterfaceCultureVariables.WBICVActionEditForm.NameLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "AEF_LBL_DESC":
                        WBInterfaceCultureVariables.WBICVActionEditForm.DescriptionLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "AEF_LBL_PERMISSIONS":
                        WBInterfaceCultureVariables.WBICVActionEditForm.PermissionsButton = variable.Value.ToString();
                        break;
                    case "AEF_LBL_ACTIVITIES":
                        WBInterfaceCultureVariables.WBICVActionEditForm.ActivitiesButton = variable.Value.ToString();
                        break;
                    case "AEF_LBL_PARAMETERS":
                        WBInterfaceCultureVariables.WBICVActionEditForm.ParametersButton = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITACTIONWINDOW":
                        WBInterfaceCultureVariables.WBICVActionEditForm.WindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITPERMISSIONSWINDOW":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.WindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_WBFIELDPERMISSIONCOLUMNNAME":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.ColumnNameLabel = variable.Value.ToString();
                        break;
                    case "INT_HDR_WBPERMISSIONALLOWALLTEXT":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowAllText = variable.Value.ToString();
                        break;
                    case "INT_HDR_WORKFLOWPARAMETERSLIST":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ParametersListWindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITPARAMETERWINDOW":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITACTIONWORKFLOWPARAMETERSWINDOW":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ActionParametersWindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITWORKFLOWPROPERTIES":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.WindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITLOOKUPWINDOW":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.LookupWindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITFILTERWINDOW":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.FilterWindowName = variable.Value.ToString();
                        break;
                    case "PEF_LBL_NAME":
                        // Name, description and type labels of the parameter form get ":"
                        // appended, while the other parameter-form texts do not.
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.NameLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PEF_LBL_DESC":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.DescriptionLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PEF_LBL_TYPE":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.TypeLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PEF_LBL_MANAGEPARAMETERSLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.ManageParametersLabel = variable.Value.ToString();
                        break;
                    case "PEF_TXT_REMOVECONFIRMATIONMESSAGE":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.RemoveConfirmationMessage = variable.Value.ToString();
                        break;
                    case "PEF_LBL_NEWPARAMETERLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.NewParameterLabel = variable.Value.ToString();
                        break;
                    case "PEF_TXT_PARAMETERTYPESTRING":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeString = variable.Value.ToString();
                        break;
                    case "PEF_TXT_PARAMETERTYPEINT":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeInt = variable.Value.ToString();
                        break;
                    case "PEF_TXT_PARAMETERTYPEREAL":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeReal = variable.Value.ToString();
                        break;
                    case "PEF_TXT_PARAMETERTYPEBOOL":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeBool = variable.Value.ToString();
                        break;
                    case "PEF_TXT_PARAMETERTYPEDATETIME":
                        WBInterfaceCultureVariables.WBICVWorkflowParameterEditForm.WBICVWorkflowParameterType.TypeDateTime = variable.Value.ToString();
                        break;
                    case "PRM_LBL_QUERYHEADERLABEL":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.QueryHeader = variable.Value.ToString();
                        break;
                    case "PRM_LBL_ALLOWALL":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowAll = variable.Value.ToString();
                        break;
                    case "PRM_LBL_ALLOWSELECTED":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowSelected = variable.Value.ToString();
                        break;
                    case "PRM_LBL_EXCEPT":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.Except = variable.Value.ToString();
                        break;
                    case "PRM_LBL_SEARCHBUTTON":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.SearchButton = variable.Value.ToString();
                        break;
                    case "PRM_LBL_ALLOWLABEL":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.AllowLabel = variable.Value.ToString();
                        break;
                    case "PRM_LBL_DENYLABEL":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.DenyLabel = variable.Value.ToString();
                        break;
                    case "PRM_LBL_PLEASEWAITMESSAGE":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.PleaseWaitMessage = variable.Value.ToString();
                        break;
                    case "PRM_LBL_CHANGEBUTTON":
                        WBInterfaceCultureVariables.WBICVPermissionsEditForm.ChangeButtonLabel = variable.Value.ToString();
                        break;
                    case "PRP_LBL_NAMELABEL":
                        // Of the workflow properties texts, only the three field labels get ":"
                        // appended; the initialization method options are stored as given.
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.NameLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PRP_LBL_DESCRIPTIONLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.DescriptionLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PRP_LBL_INITMETHODLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethodLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "PRP_LBL_INITMETHOD_MANUALLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_ManualLabel = variable.Value.ToString();
                        break;
                    case "PRP_LBL_INITMETHOD_ONNEWITEMLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_OnNewItemLabel = variable.Value.ToString();
                        break;
                    case "PRP_LBL_INITMETHOD_ONITEMCHANGEDLABEL":
                        WBInterfaceCultureVariables.WBICVWorkflowProperties.InitializationMethod_OnItemChangedLabel = variable.Value.ToString();
                        break;
                    case "ACT_LBL_REMOVEACTIVITYBUTTON":
                        WBInterfaceCultureVariables.WBICVActivityDiagramForm.RemoveActivityButtonLabel = variable.Value.ToString();
                        break;
                    // This key fills a tooltip rather than a member of WBICVActivityDiagramForm,
                    // even though its prefix is the activity one.
                    case "ACT_LBL_REMOVEACTIVITYBUTTONTOOLTIP":
                        WBInterfaceCultureVariables.WBICVToolTips.Activity_RemoveButton = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITACTIVITIESWINDOW":
                        WBInterfaceCultureVariables.WBICVActivityDiagramForm.ActivityDiagramWindowName = variable.Value.ToString();
                        break;
                    case "INT_HDR_EDITACTIVITYWINDOW":
                        WBInterfaceCultureVariables.WBICVActivityDiagramForm.WindowName = variable.Value.ToString();
                        break;
                    case "INT_TXT_DELETESTATEWITHACTIONSCONFIRMATION":
                        WBInterfaceCultureVariables.WBICVMessages.StateWithActionsDeleteConfirmationMessage = variable.Value.ToString();
                        break;
                    case "INT_TXT_DELETESTATEWITHOUTACTIONSCONFIRMATION":
                        WBInterfaceCultureVariables.WBICVMessages.StateWithoutActionsDeleteConfirmationMessage = variable.Value.ToString();
                        break;
                    case "INT_TXT_DELETEACTIONCONFIRMATION":
                        WBInterfaceCultureVariables.WBICVMessages.ActionDeleteConfirmationMessage = variable.Value.ToString();
                        break;
                    // The key is spelled "CONFORMATION"; the text source has to use exactly this
                    // spelling or the entry is ignored.
                    case "INT_TXT_EXITTOSHAREPOINTCONFORMATION":
                        WBInterfaceCultureVariables.WBICVMessages.ExitToSharePointConfirmationMessage = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_WORKFLOWDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.WorkflowName = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_STATEDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewStateName = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_STARTSTATENAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.StartStateName = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_ENDSTATENAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.EndStateName = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_ACTIONDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewActionName = variable.Value.ToString();
                        break;
                    case "OBJ_TXT_WORKFLOWPARAMETERDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.NewWorkflowParameterName = variable.Value.ToString();
                        break;
                    case "VAL_HDR_STATEDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithDefaultName = variable.Value.ToString();
                        break;
                    case "VAL_TXT_STATEDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithDefaultName = variable.Value.ToString();
                        break;
                    case "VAL_HDR_STATEWITHOUTACTIONS":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutActions = variable.Value.ToString();
                        break;
                    case "VAL_TXT_STATEWITHOUTACTIONS":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutActions = variable.Value.ToString();
                        break;
                    case "VAL_HDR_STATEWITHOUTINBOUND":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutInboundActions = variable.Value.ToString();
                        break;
                    case "VAL_TXT_STATEWITHOUTINBOUND":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutInboundActions = variable.Value.ToString();
                        break;
                    case "VAL_HDR_STATEWITHOUTOUTBOUND":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.StateWithoutOutboundActions = variable.Value.ToString();
                        break;
                    case "VAL_TXT_STATEWITHOUTOUTBOUND":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.StateWithoutOutboundActions = variable.Value.ToString();
                        break;
                    case "VAL_HDR_NOSTATES":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVHeaders.NoStates = variable.Value.ToString();
                        break;
                    case "VAL_TXT_NOSTATES":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVStateValidation.WBICVMessages.NoStates = variable.Value.ToString();
                        break;
                    case "VAL_HDR_ACTIONDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVActionValidation.WBICVHeaders.ActionWithDefaultName = variable.Value.ToString();
                        break;
                    case "VAL_TXT_ACTIONDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVActionValidation.WBICVMessages.ActionWithDefaultName = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWLOADING":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoading = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWLOADINGERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowLoadingError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWSAVING":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSaving = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWSAVINGERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowSavingError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWASSOCIATING":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociating = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWASSOCIATINGSUCCESS":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingSuccess = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWASSOCIATINGERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowAssociatingError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSINGERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParsingError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWGETFIELDSERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetFieldsError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSEFIELDSERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseFieldsError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWGETACTORSERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetActorsError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSEACTORSERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseActorsError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWGETPROPERTIESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetPropertiesError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSEPROPERTIESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParsePropertiesError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWGETACTIVITIESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetActivitiesError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSEACTIVITIESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseActivitiesError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWGETLOOKUPNODESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowGetLookupNodesError = variable.Value.ToString();
                        break;
                    case "WMS_TXT_WORKFLOWPARSELOOKUPNODESERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.WorkflowParseLookupNodesError = variable.Value.ToString();
                        break;
                    case "DES_TXT_NOBASEIDERROR":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.NoBaseIDError = variable.Value.ToString();
                        break;
                    // The key keeps the spelling "INCOMPATIBILE" of the property it fills; a text
                    // source spelled differently is ignored.
                    case "DES_TXT_INCOMPATIBILESERVERVERSION":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.IncompatibileServerVersion = variable.Value.ToString();
                        break;
                    case "DES_TXT_CANNOTASSOCIATE":
                        WBInterfaceCultureVariables.WBICVDesignerMessages.CannotAssociateWorkflow = variable.Value.ToString();
                        break;
                    case "FRM_TXT_FIELDVALIDATIONERROR":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.FieldValidationError = variable.Value.ToString();
                        break;
                    case "FRM_TXT_FIELDVALUENULLERROR":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.FieldValueNullError = variable.Value.ToString();
                        break;
                    case "FRM_TXT_BINDINGCOUNTERROR":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.BindingCountError = variable.Value.ToString();
                        break;
                    // The key names a tree leaf while the property names a tree node; both refer
                    // to the same message.
                    case "FRM_TXT_NOSELECTEDTREELEAFVALIDATIONERROR":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.NoTreeNodeSelectedValidationError = variable.Value.ToString();
                        break;
                    case "FRM_TXT_INVALIDSELECTEDTREELEAFVALIDATIONERROR":
                        WBInterfaceCultureVariables.WBICVValidationMessages.WBICVFieldValidation.InvalidTreeNodeSelectedValidationError = variable.Value.ToString();
                        break;
                    case "FRM_TXT_PARAMETERSDIRECTIONINFOINPUT":
                        WBInterfaceCultureVariables.WBICVActivityParameterEditFormDirectionLabel.InputText = variable.Value.ToString();
                        break;
                    case "FRM_TXT_PARAMETERSDIRECTIONINFOOUTPUT":
                        WBInterfaceCultureVariables.WBICVActivityParameterEditFormDirectionLabel.OutputText = variable.Value.ToString();
                        break;
                    case "LEF_LBL_LOOKUPNAMELABEL":
                        // Lookup name and operator labels get ":" appended, like the other form
                        // labels.
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.NameLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "LEF_LBL_OPERATORLABEL":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.OperatorLabel = variable.Value.ToString() + DEFAULT_LABEL_DELIMITER;
                        break;
                    case "LEF_LBL_REMOVELOOKUPBUTTON":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.RemoveButtonLabel = variable.Value.ToString();
                        break;
                    // This key fills a tooltip rather than a member of WBICVSLookupEditForm, even
                    // though its prefix is the lookup one.
                    case "LEF_LBL_REMOVELOOKUPBUTTONTOOLTIP":
                        WBInterfaceCultureVariables.WBICVToolTips.Lookup_RemoveButton = variable.Value.ToString();
                        break;
                    // These LEF keys fill default object names, not lookup form texts.
                    case "LEF_LBL_LOOKUPDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.LookupName = variable.Value.ToString();
                        break;
                    case "LEF_LBL_DATAACQUIRINGMESSAGE":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.DataAcquiringMessage = variable.Value.ToString();
                        break;
                    case "LEF_LBL_FILTERDEFAULTNAME":
                        WBInterfaceCultureVariables.WBICVDefaultObjectNames.FilterName = variable.Value.ToString();
                        break;
                    case "LEF_LBL_CONTAINERSELECTEDINFORMATION":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.ContainerSelectedInformation = variable.Value.ToString();
                        break;
                    case "LEF_LBL_FILTERABLEELEMENTSELECTEDINFORMATION":
                        WBInterfaceCultureVariables.WBICVSLookupEditForm.FilterableElementSelectedInformation = variable.Value.ToString();
                        break;
                    // The enum titles are public static fields rather than properties, so callers
                    // can also overwrite them directly.
                    case "ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_AND":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.And = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_OR":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBLookupConditionLogicalOperator.Or = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBLISTFIELDACTIONTYPE_DISPLAY":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBListFieldActionType.Display = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBLISTFIELDACTIONTYPE_EDIT":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBListFieldActionType.Edit = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_ERROR":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Error = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_MESSAGE":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Message = variable.Value.ToString();
                        break;
                    case "ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_WARNING":
                        WBInterfaceCultureVariables.WBICVEnumTitles.WBICV_WBWorkflowValidationResultType.Warning = variable.Value.ToString();
                        break;
                    // Keys not listed above are ignored without error, so the text source may
                    // carry entries for other screens.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Przywraca warto¶ci domy¶lne s³ownika.
        /// </summary>
        public static void RevertToDefault()
        {
            // The defaults here already contain the delimiter where Update would append it, so a
            // label looks the same whether it comes from here or from the text source.
            WBInterfaceCultureVariables._saveWorkflowButtonLabel = "Zapisz";
            WBInterfaceCultureVariables._loadWorkflowButtonLabel = "Wczytaj";
            WBInterfaceCultureVariables._associateWorkflowButtonLabel = "Asocjuj";
            WBInterfaceCultureVariables._okButtonLabel = "OK";
            WBInterfaceCultureVariables._cancelButtonLabel = "Anuluj";
            // Written with the trailing ":" to match what Update produces for SEF_LBL_NAME.
            WBInterfaceCultureVariables.WBICVStateEditForm.NameLabel = "Nazwa:";
            WBInterfaceCultureVariables.WBICVStateEditForm.DescriptionLabel = "Opis:";
        }

    }
}
