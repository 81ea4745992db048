/*
 * Sets up the designer's interface language. On construction it writes a localisation text file
 * into the application's isolated storage, reads it back as key/value string pairs, and derives a
 * culture from it. The text comes from one of two embedded copies, chosen by comparing the
 * workflow properties' culture name with en-US. The nested header struct parses the file's first
 * five dot-prefixed lines into static fields. The reader uses the culture code from those fields
 * to build the CultureInfo exposed by Culture, and passes the parsed pairs to
 * WBInterfaceCultureVariables.Update. Because the header values live in static fields, the last
 * file read decides them for every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO.IsolatedStorage;
using System.IO;
using System.Globalization;

namespace WBDesignerProto4
{
    /// <summary>
    /// Every instance repeats the whole sequence during construction: it checks the file, rewrites
    /// it and reads it back. Creating one therefore touches isolated storage several times.
    /// </summary>
    public class WBCultureInformation
    {
        /// <summary>
        /// Assigned once, at the end of ReadCultureSettings, from the culture code found in the
        /// header of the file just written.
        /// </summary>
        private CultureInfo _culture;
        public CultureInfo Culture
        {
            get
            {
                return _culture;
            }
        }

        private IsolatedStorageSettings isAppSettings = IsolatedStorageSettings.ApplicationSettings;

        /// <summary>
        /// Does all its work eagerly. When the constructor returns, the file exists in isolated
        /// storage, Culture is set and the interface strings have been passed on.
        /// </summary>
        public WBCultureInformation()
        {
            ReadCultureSettings();
        }

        /// <summary>
        /// Splits a KEY:Value line at its first colon and returns both parts as strings. A line
        /// with no colon yields a pair whose Key and Value are both null, which the caller treats
        /// as the signal to skip it. An empty key before the colon comes back as an empty string,
        /// not null, so it passes that check.
        /// </summary>
        private DictionaryEntry ParseVariablesPair(string rawString)
        {
            DictionaryEntry result = new DictionaryEntry();
            string value = "";
            string[] splittedRawString = rawString.Split(':');

            // Header lines, the footer line and blank lines have no colon, so they end here; a
            // blank line splits into a single empty element.
            if (splittedRawString.Length < 2)
                return new DictionaryEntry(null, null);

            // Values may contain colons themselves, so the remaining parts are joined back with
            // ':'. For "A:b:c" the split gives ["A","b","c"], and the loop builds "b" and then
            // "b:c".
            if (splittedRawString.Length > 2)
            {
                for (int i = 1; i < splittedRawString.Length; i++)
                {
                    // The separator goes before every part except the first part of the value, so
                    // no leading or trailing colon is added.
                    if (i > 1)
                        value += ":";
                    value += splittedRawString[i];
                }
            }
            else
            {
                // Spaces around the value are kept. The line "INT_LBL_CLOSEBUTTONLABEL: Close "
                // yields a value with one leading and one trailing space.
                value = splittedRawString[1];
            }

            // The key is the text before the first colon, unchanged, so any spaces around it stay
            // part of the key.
            result.Key = splittedRawString[0];
            result.Value = value;

            return result;
        }

        /// <summary>
        /// Runs three phases in a fixed order. First it inspects the header of any existing file.
        /// Then it writes the embedded text for the chosen culture. Finally it reads the file back
        /// line by line and reads its header again, so the static CultureCode matches what was just
        /// written.
        /// </summary>
        private void ReadCultureSettings()
        {
            bool shouldOverrideExistingCultureVersion = false;

            using (IsolatedStorageFile folderForApp = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // An existing file is opened here only to read its header and set the flag below.
                if (folderForApp.FileExists("wbdlocal.txt"))
                {
                    // ReadHeader wraps this stream in a StreamReader and disposes it, so the
                    // stream is already closed when ReadHeader returns.
                    IsolatedStorageFileStream fileStream = folderForApp.OpenFile("wbdlocal.txt", FileMode.Open, FileAccess.Read, FileShare.Read);

                    WBLocalizationFileHeader.ReadHeader(fileStream);
                    fileStream.Close();

                    // A header counts as corrupted when one of its first five lines is missing,
                    // lacks the leading dot, or does not have the expected shape.
                    if (WBLocalizationFileHeader.IsHeaderCorrupted)
                    {
                        shouldOverrideExistingCultureVersion = true;
                    }
                }
                else
                {
                    shouldOverrideExistingCultureVersion = true;
                }

                // The flag is set to true here on every path through this block. The checks above
                // therefore do not change the outcome, and the embedded text is written on every
                // construction.
                shouldOverrideExistingCultureVersion = true;
            }

            if (shouldOverrideExistingCultureVersion)
            {
                string file = "";

                // Only the exact, case-sensitive name en-US selects the English text. Any other
                // value, including a differently cased name or null, selects the pl-PL text.
                if (WBWorkflowManager.WorkflowProperties.CultureInfo == "en-US")
                {
                    // The embedded text follows the layout ReadHeader expects: five dot-prefixed
                    // header lines (title, version, culture, file version, begin marker), then one
                    // KEY:Value pair per line, then an end marker. Each header line after the
                    // title holds exactly one space, because ReadHeader rejects any line that
                    // splits into more or fewer than two parts.
                    file =
@".WorkBoxLocalisationSchema
.Version 0.4
.Culture en-US
.FileVersion 1.0
.LocalizedStrings Begin
INT_BTN_OK:OK
INT_BTN_CANCEL:Cancel
INT_BTN_SAVE:Save Workflow Definition
INT_BTN_LOAD:Load Workflow Definition
INT_BTN_ASSO:Associate Workflow
INT_TIP_STATE:Add new state. Click on the button and then click on the diagram where you want to place new state.
INT_TIP_ACTION:Add new action. Click on the button and then drag-n-drop the arrow from starting to ending state.
INT_TIP_PARAMETERS:Manage workflow variables
INT_TIP_SAVE:Save Workflow Definition changes
INT_TIP_LOAD:Load Workflow Definition - cancels all changes committed after last save
INT_TIP_ASSOCIATE:Save and associate Workflow with SharePoint list - deploys workflow to list. Workflow must be associated to reflect changes on SharePoint.
INT_TIP_VALIDATE:Check workflow definition
INT_TIP_PROPERTIES:Workflow properties
INT_TIP_BACK:Return to SharePoint list
INT_TIP_STATEEDITICON:Edit state
INT_TIP_STATEDELETEICON:Delete state
INT_TIP_STATENEWACTIONICON:Add new action
INT_TIP_ACTIONEDITICON:Edit action
INT_TIP_ACTIONDELETEICON:Delete action
SEF_LBL_NAME:Name
SEF_LBL_DESC:Description
SEF_LBL_PERMISSIONS:Field Permissions
INT_HDR_EDITSTATEWINDOW:Edit state properties
AEF_LBL_NAME:Name
AEF_LBL_DESC:Description
AEF_LBL_PERMISSIONS:Permissions
AEF_LBL_ACTIVITIES:Activities
AEF_LBL_PARAMETERS:Variables
INT_HDR_EDITACTIONWINDOW:Edit action properties
INT_HDR_EDITPERMISSIONSWINDOW:Edit permissions
INT_HDR_WORKFLOWPARAMETERSLIST:Workflow variables
INT_HDR_EDITACTIONWORKFLOWPARAMETERSWINDOW:Assign variables to action
INT_HDR_EDITPARAMETERWINDOW:Edit variable properties
INT_HDR_EDITWORKFLOWPROPERTIES:Edit workflow properties
INT_HDR_EDITLOOKUPWINDOW:Edit lookup
INT_HDR_EDITFILTERWINDOW:Edit filter
INT_LBL_CLOSEBUTTONLABEL: Close 
INT_LBL_DETAILSBUTTONLABEL: Details 
PEF_LBL_NAME:Name
PEF_LBL_DESC:Description
PEF_LBL_TYPE:Type
PEF_LBL_MANAGEPARAMETERSLABEL: Manage variables 
PEF_TXT_REMOVECONFIRMATIONMESSAGE:Do you really want to remove this variable?
PEF_LBL_NEWPARAMETERLABEL:New variable 
PEF_TXT_PARAMETERTYPESTRING:String
PEF_TXT_PARAMETERTYPEINT:Integer
PEF_TXT_PARAMETERTYPEREAL:Number
PEF_TXT_PARAMETERTYPEBOOL:True/false
PEF_TXT_PARAMETERTYPEDATETIME:Date and time
PRM_LBL_PLEASEWAITMESSAGE:Searching for SharePoint users and groups. Please wait
PRM_LBL_QUERYHEADERLABEL:Search for user or group
PRM_LBL_ALLOWALL:Allow all
PRM_LBL_ALLOWSELECTED:Allow selected
PRM_LBL_EXCEPT:Except
PRM_LBL_SEARCHBUTTON:Search
PRM_LBL_ALLOWLABEL:Allow
PRM_LBL_DENYLABEL:Deny
PRM_LBL_CHANGEBUTTON:Change
PRP_LBL_NAMELABEL:Name
PRP_LBL_DESCRIPTIONLABEL:Description
PRP_LBL_INITMETHODLABEL:Workflow initialization method
PRP_LBL_INITMETHOD_MANUALLABEL:Manual
PRP_LBL_INITMETHOD_ONNEWITEMLABEL:When new item is created
PRP_LBL_INITMETHOD_ONITEMCHANGEDLABEL:When item is changed
ACT_LBL_REMOVEACTIVITYBUTTON:Remove 
ACT_LBL_REMOVEACTIVITYBUTTONTOOLTIP:Remove this activity
INT_HDR_EDITACTIVITIESWINDOW:Edit action activity diagram
INT_HDR_EDITACTIVITYWINDOW:Edit activity
INT_TXT_DELETESTATEWITHACTIONSCONFIRMATION:If you delete this state, all actions connected to this state, along with all properties and objects defined for this state will also be deleted. Continue?
INT_TXT_DELETESTATEWITHOUTACTIONSCONFIRMATION:If you delete this state, all properties and objects defined for this state will also be deleted. Continue?
INT_TXT_DELETEACTIONCONFIRMATION:If you delete this action, all properties and objects defined for this state will also be deleted. Continue?
INT_TXT_EXITTOSHAREPOINTCONFORMATION:If you exit to SharePoint, all unsaved changes will be lost. Do you want to exit to SharePoint?
OBJ_TXT_WORKFLOWDEFAULTNAME:No name 
OBJ_TXT_STATEDEFAULTNAME:New state
OBJ_TXT_STARTSTATENAME:Start
OBJ_TXT_ENDSTATENAME:End
OBJ_TXT_ACTIONDEFAULTNAME:New action
OBJ_TXT_WORKFLOWPARAMETERDEFAULTNAME:New variable
VAL_HDR_STATEDEFAULTNAME:Default state name
VAL_TXT_STATEDEFAULTNAME:State name is the same as default name
VAL_HDR_STATEWITHOUTACTIONS:State outside the definition
VAL_TXT_STATEWITHOUTACTIONS:No actions connected to this state
VAL_HDR_STATEWITHOUTINBOUND:State inaccessible
VAL_TXT_STATEWITHOUTINBOUND:No incoming actions for this state
VAL_HDR_STATEWITHOUTOUTBOUND:Dead-end state
VAL_TXT_STATEWITHOUTOUTBOUND:State has no outgoing actions
VAL_HDR_NOSTATES:Empty workflow
VAL_TXT_NOSTATES:No states were defined for this workflow
VAL_HDR_ACTIONDEFAULTNAME:Default action name
VAL_TXT_ACTIONDEFAULTNAME:Action name is the same as default name
WMS_TXT_WORKFLOWLOADING:Loading workflow definition. Please wait
WMS_TXT_WORKFLOWLOADINGERROR:An unexpected error has occurred while loading workflow definition. Please close this window and try again.
WMS_TXT_WORKFLOWSAVING:Saving workflow definition. Please wait
WMS_TXT_WORKFLOWSAVINGERROR:An unexpected error has occurred while saving workflow definition. Please try again.
WMS_TXT_WORKFLOWASSOCIATING:Associating workflow with SharePoint list. Please wait. This could take up to 10 minutes.
WMS_TXT_WORKFLOWASSOCIATINGSUCCESS:Workflow successfully associated.
WMS_TXT_WORKFLOWASSOCIATINGERROR:An unexpected error has occurred while associating workflow definition. Please try again.
WMS_TXT_WORKFLOWPARSINGERROR:An unexpected error has occurred while processing workflow definition. Workflow definition is corrupted or not compatible with this version of SharePoint Designer.
WMS_TXT_WORKFLOWGETFIELDSERROR:An unexpected error has occurred while loading list columns. Please try again.
WMS_TXT_WORKFLOWPARSEFIELDSERROR:An unexpected error has occurred while processing list columns. Workflow definition is corrupted or not compatible with this version of SharePoint Designer.
WMS_TXT_WORKFLOWGETACTORSERROR:An unexpected error has occurred while loading SharePoint users and groups. Please try again.
WMS_TXT_WORKFLOWPARSEACTORSERROR:An unexpected error has occurred while processing SharePoint users and groups. Definition is corrupted or not compatible with this version of SharePoint Designer.
WMS_TXT_WORKFLOWGETPROPERTIESERROR:An unexpected error has occurred while loading workflow properties. Please try again.
WMS_TXT_WORKFLOWPARSEPROPERTIESERROR:An unexpected error has occurred while processing workflow properties. Definition is corrupted or not compatible with this version of SharePoint Designer.
WMS_TXT_WORKFLOWGETACTIVITIESERROR:An unexpected error has occurred while loading activity set. Please try again.
WMS_TXT_WORKFLOWPARSEACTIVITIESERROR:An unexpected error has occurred while processing activity set. Definition is corrupted or not compatible with this version of SharePoint Designer.
WMS_TXT_WORKFLOWGETLOOKUPNODESERROR:An unexpected error has occurred while loading lookup nodes. Please try again.
WMS_TXT_WORKFLOWPARSELOOKUPNODESERROR:An unexpected error has occurred while processing lookup nodes. Definition is corrupted or not compatible with this version of SharePoint Designer.
DES_TXT_NOBASEIDERROR:Cannot find workflow identification parameters. WorkBox Designer must be launched from SharePoint
DES_TXT_INCOMPATIBILESERVERVERSION:This version of WorkBox Designer is not compatibile with the installed version of WorkBox Server. Try to clear your browser's cache and run WorkBox Designer again.
DES_TXT_CANNOTASSOCIATE:There are errors in the workflow definition. Cannot associate.
FRM_TXT_FIELDVALIDATIONERROR:This form has some incorrect field values.
FRM_TXT_FIELDVALUENULLERROR:Not all required fields are filled.
FRM_TXT_BINDINGCOUNTERROR:Some variables are already bound to another parameter.
FRM_TXT_NOSELECTEDTREELEAFVALIDATIONERROR:You have to select a node from the tree below.
FRM_TXT_INVALIDSELECTEDTREELEAFVALIDATIONERROR:The type of the node you selected is invalid for this field.
FRM_TXT_PARAMETERSDIRECTIONINFOINPUT:Input parameters:
FRM_TXT_PARAMETERSDIRECTIONINFOOUTPUT:Output parameters:
LEF_LBL_LOOKUPNAMELABEL:Name
LEF_LBL_LOOKUPDEFAULTNAME:Lookup
LEF_LBL_FILTERDEFAULTNAME:Value filter
LEF_LBL_DATAACQUIRINGMESSAGE:Loading data, please wait.
LEF_LBL_OPERATORLABEL:Operator
LEF_LBL_REMOVELOOKUPBUTTON:Remove 
LEF_LBL_REMOVELOOKUPBUTTONTOOLTIP:Remove this lookup
LEF_LBL_CONTAINERSELECTEDINFORMATION:You have chosen item collection - please choose filter parameters.
LEF_LBL_FILTERABLEELEMENTSELECTEDINFORMATION:Please set conditions that must be met by item which parameters you want to use. If these conditions are met by more than one item, only the first one will be used.
ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_AND:And
ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_OR:Or
ENM_TIT_WBLISTFIELDACTIONTYPE_DISPLAY:Display
ENM_TIT_WBLISTFIELDACTIONTYPE_EDIT:Edit
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_ERROR:Error
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_MESSAGE:Message
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_WARNING:Warning
INT_HDR_WBFIELDPERMISSIONCOLUMNNAME:Column
INT_HDR_WBPERMISSIONALLOWALLTEXT:All users
.LocalizedStrings End";
                }
                else
                {
                    // Uses the same layout as the English text, with the culture line set to
                    // pl-PL, which becomes Culture on this path. PRP_LBL_NAMELABEL appears twice
                    // in this text, and both lines are parsed and passed on.
                    file =
@".WorkBoxLocalisationSchema
.Version 0.4
.Culture pl-PL
.FileVersion 1.0
.LocalizedStrings Begin
INT_BTN_OK:OK
INT_BTN_CANCEL:Anuluj
INT_BTN_SAVE:Zapisz przepływ pracy
INT_BTN_LOAD:Wczytaj przepływ pracy
INT_BTN_ASSO:Asocjuj przepływ pracy
INT_TIP_STATE:Dodaj nowy stan. Kliknij w ten guzik, a następnie w miejsce gdzie ma się pojawić nowy stan.
INT_TIP_ACTION:Dodaj nową akcję. Kliknij w ten guzik i następnie kliknij i przeciagnij strzałkę ze stanu początkowy akcji do końcowego.
INT_TIP_PARAMETERS:Zarządzaj zmiennymi przepływu pracy.
INT_TIP_SAVE:Zapisz zmiany w definicji przepływu.
INT_TIP_LOAD:Anluj wszystkie zmiany i wczytaj ostatnią zapisaną wersję definicji przepływu.
INT_TIP_ASSOCIATE:Zapisz i asocjuj definicję z listą SharePointa. Bez asocjacji zmiany nie będą widoczne na portalu.
INT_TIP_VALIDATE:Sprawdź definicję przepływu, czy nie zawiera błędów.
INT_TIP_PROPERTIES:Właściwości definicji przepływu pracy.
INT_TIP_BACK:Powróć na listę SharePointa
INT_TIP_STATEEDITICON:Edytuj
INT_TIP_STATEDELETEICON:Usuń
INT_TIP_STATENEWACTIONICON:Utwórz nową akcję
INT_TIP_ACTIONEDITICON:Edytuj
INT_TIP_ACTIONDELETEICON:Usuń
SEF_LBL_NAME:Nazwa
SEF_LBL_DESC:Opis
SEF_LBL_PERMISSIONS:Uprawnienia do pól
INT_HDR_EDITSTATEWINDOW:Edycja właściwości stanu
AEF_LBL_NAME:Nazwa
AEF_LBL_DESC:Opis
AEF_LBL_PERMISSIONS:Uprawnienia
AEF_LBL_ACTIVITIES:Aktywności
AEF_LBL_PARAMETERS:Zmienne
INT_HDR_EDITACTIONWINDOW:Edycja właściwości akcji
INT_HDR_EDITPERMISSIONSWINDOW:Edycja uprawnień do akcji
INT_HDR_WORKFLOWPARAMETERSLIST:Zmienne przepływu pracy
INT_HDR_EDITACTIONWORKFLOWPARAMETERSWINDOW:Edycja zmiennych akcji
INT_HDR_EDITPARAMETERWINDOW:Edycja zmiennej
INT_HDR_EDITWORKFLOWPROPERTIES:Edycja właściwości przepływu pracy
INT_HDR_EDITLOOKUPWINDOW:Edycja odnośnika
INT_HDR_EDITFILTERWINDOW:Edycja filtru
INT_LBL_CLOSEBUTTONLABEL: Zamknij 
INT_LBL_DETAILSBUTTONLABEL: Szczegóły 
PEF_LBL_NAME:Nazwa
PEF_LBL_DESC:Opis
PEF_LBL_TYPE:Typ
PEF_LBL_MANAGEPARAMETERSLABEL: Zarządzaj zmiennymi 
PEF_TXT_REMOVECONFIRMATIONMESSAGE:Czy na pewno chcesz usunąć zmienną?
PEF_LBL_NEWPARAMETERLABEL:Nowa zmienna 
PEF_TXT_PARAMETERTYPESTRING:Ciąg znaków
PEF_TXT_PARAMETERTYPEINT:Liczba całkowita
PEF_TXT_PARAMETERTYPEREAL:Liczba rzeczywista
PEF_TXT_PARAMETERTYPEBOOL:Prawda/fałsz
PEF_TXT_PARAMETERTYPEDATETIME:Data i czas
PRM_LBL_PLEASEWAITMESSAGE:Trwa wyszukiwanie użytkowników i grup SharePointa. Proszę czekać.
PRM_LBL_QUERYHEADERLABEL:Wyszukaj użytkowników lub grupy:
PRM_LBL_ALLOWALL:Zezwól wszystkim
PRM_LBL_ALLOWSELECTED:Zezwól wybranym:
PRM_LBL_EXCEPT:Z wyjątkiem:
PRM_LBL_SEARCHBUTTON:Szukaj
PRM_LBL_ALLOWLABEL:Zezwól
PRM_LBL_DENYLABEL:Zabroń
PRM_LBL_CHANGEBUTTON:Zmień
PRP_LBL_NAMELABEL:Nazwa
PRP_LBL_DESCRIPTIONLABEL:Opis
PRP_LBL_INITMETHODLABEL:Metoda uruchomienia przepływu pracy
PRP_LBL_INITMETHOD_MANUALLABEL:Ręczna
PRP_LBL_INITMETHOD_ONNEWITEMLABEL:Przy utworzeniu nowego elementu
PRP_LBL_INITMETHOD_ONITEMCHANGEDLABEL:Przy modyfikacji elementu
PRP_LBL_NAMELABEL:Nazwa
ACT_LBL_REMOVEACTIVITYBUTTON:Usuń 
ACT_LBL_REMOVEACTIVITYBUTTONTOOLTIP:Usuwa edytowaną aktywność
INT_HDR_EDITACTIVITIESWINDOW:Edycja diagramu aktywności akcji
INT_HDR_EDITACTIVITYWINDOW:Edycja aktywności
INT_TXT_DELETESTATEWITHACTIONSCONFIRMATION:Usunięcie tego stanu spowoduje również usunięcie powiązanych z nim akcji oraz zdefiniowanych w jego obrębie obiektów i ustawień. Kontynuować?
INT_TXT_DELETESTATEWITHOUTACTIONSCONFIRMATION:Usunięcie tego stanu spowoduje również usunięcie zdefiniowanych w jego obrębie obiektów i ustawień. Kontynuować?
INT_TXT_DELETEACTIONCONFIRMATION:Usunięcie tej akcji spowoduje usunięcie wszelkich zdefiniowanych w jej obrębie obiektów i ustawień. Kontynuować?
INT_TXT_EXITTOSHAREPOINTCONFORMATION:Jeśli wyjdziesz do SharePointa, wszelkie niezapisane zmiany zostaną utracone. Czy na pewno chcesz wyjść?
OBJ_TXT_WORKFLOWDEFAULTNAME:Brak nazwy
OBJ_TXT_STATEDEFAULTNAME:Nowy stan
OBJ_TXT_STARTSTATENAME:Początek
OBJ_TXT_ENDSTATENAME:Koniec
OBJ_TXT_ACTIONDEFAULTNAME:Nowa akcja
OBJ_TXT_WORKFLOWPARAMETERDEFAULTNAME:Nowa zmienna
VAL_HDR_STATEDEFAULTNAME:Domyślna nazwa stanu
VAL_TXT_STATEDEFAULTNAME:Stan posiada domyślną nazwę.
VAL_HDR_STATEWITHOUTACTIONS:Stan poza definicją
VAL_TXT_STATEWITHOUTACTIONS:Stan nie posiada skojarzonych akcji.
VAL_HDR_STATEWITHOUTINBOUND:Stan niedostępny
VAL_TXT_STATEWITHOUTINBOUND:Stan nie posiada akcji wchodzących.
VAL_HDR_STATEWITHOUTOUTBOUND:Stan bez wyjścia
VAL_TXT_STATEWITHOUTOUTBOUND:Stan nie posiada akcji wychodzących.
VAL_HDR_NOSTATES:Pusty przepływ pracy
VAL_TXT_NOSTATES:W przepływie pracy nie zdefiniowano żadnych stanów.
VAL_HDR_ACTIONDEFAULTNAME:Domyślna nazwa akcji
VAL_TXT_ACTIONDEFAULTNAME:Akcja posiada domyślną nazwę.
WMS_TXT_WORKFLOWLOADING:Trwa wczytywanie przepływu pracy. Proszę czekać.
WMS_TXT_WORKFLOWLOADINGERROR:Wystąpił błąd podczas wczytywania przepływu pracy
WMS_TXT_WORKFLOWSAVING:Trwa zapisywanie przepływu pracy. Proszę czekać.
WMS_TXT_WORKFLOWSAVINGERROR:Wystąpił błąd podczas zapisywania przepływu pracy
WMS_TXT_WORKFLOWASSOCIATING:Trwa asocjowanie przepływu pracy z listą. Proszę czekać. Ta operacja może potrwać do dziesięciu minut.
WMS_TXT_WORKFLOWASSOCIATINGSUCCESS:Asocjacja zakończona pomyślnie.
WMS_TXT_WORKFLOWASSOCIATINGERROR:Wystąpił błąd podczas asocjowanie przepływu pracy z listą
WMS_TXT_WORKFLOWPARSINGERROR:Wystąpił błąd podczas przetwarzania definicji przepływu pracy. Definicja jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
WMS_TXT_WORKFLOWGETFIELDSERROR:Wystąpił błąd podczas pobierania pól listy
WMS_TXT_WORKFLOWPARSEFIELDSERROR:Wystąpił błąd podczas przetwarzania definicji pól listy. Definicja jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
WMS_TXT_WORKFLOWGETACTORSERROR:Wystąpił błąd podczas pobierania użytkowników i grup SharePointa
WMS_TXT_WORKFLOWPARSEACTORSERROR:Wystąpił błąd podczas przetwarzania użytkowników i grup SharePointa. Definicja aktorów jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
WMS_TXT_WORKFLOWGETPROPERTIESERROR:Wystąpił błąd podczas pobierania właściwości przepływu pracy
WMS_TXT_WORKFLOWPARSEPROPERTIESERROR:Wystąpił błąd podczas przetwarzania właściwości przepływu pracy. Definicja właściwości jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
WMS_TXT_WORKFLOWGETACTIVITIESERROR:Wystąpił błąd podczas pobierania zestawu aktywności
WMS_TXT_WORKFLOWPARSEACTIVITIESERROR:Wystąpił błąd podczas przetwarzania definicji aktywności. Definicja jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
WMS_TXT_WORKFLOWGETLOOKUPNODESERROR:Wystąpił błąd podczas pobierania węzłów struktury odnośników
WMS_TXT_WORKFLOWPARSELOOKUPNODESERROR:Wystąpił błąd podczas przetwarzania węzłów struktury odnośników. Definicja jest uszkodzona lub niekompatybilna z tą wersją WorkBox Designera.
DES_TXT_NOBASEIDERROR:Nie można określić identyfikatora przepływu pracy. WorkBox Designer musi być uruchamiany z poziomu SharePointa.
DES_TXT_INCOMPATIBILESERVERVERSION:Ta wersja WorkBox Designera nie jest zgodna z obecnie uruchomioną wersją WorkBox Serwera. WYCZYŚĆ PAMIĘĆ PODRĘCZNĄ PRZEGLĄDARKI I URUCHOM DESIGNER PONOWNIE.
DES_TXT_CANNOTASSOCIATE:W definicji przepływu pracy występują błędy. Nie można zasocjować.
FRM_TXT_FIELDVALIDATIONERROR:Formularz posiada pola wypełnione nieprawidłowymi wartościami.
FRM_TXT_FIELDVALUENULLERROR:Nie wszystkie wymagane pola są wypełnione.
FRM_TXT_NOSELECTEDTREELEAFVALIDATIONERROR:Należy wybrać element z drzewa poniżej.
FRM_TXT_INVALIDSELECTEDTREELEAFVALIDATIONERROR:Wybrany przez ciebie element jest nieprawidłowy dla tego pola.
FRM_TXT_BINDINGCOUNTERROR:Niektóre zmienne są już przypisane do innego parametru.
FRM_TXT_PARAMETERSDIRECTIONINFOINPUT:Parametry wejściowe:
FRM_TXT_PARAMETERSDIRECTIONINFOOUTPUT:Parametry wyjściowe:
LEF_LBL_LOOKUPNAMELABEL:Nazwa
LEF_LBL_LOOKUPDEFAULTNAME:Odnośnik
LEF_LBL_FILTERDEFAULTNAME:Filtr wartości
LEF_LBL_DATAACQUIRINGMESSAGE:Trwa pobieranie danych...
LEF_LBL_OPERATORLABEL:Łączenie warunków
LEF_LBL_REMOVELOOKUPBUTTON:Usuń 
LEF_LBL_REMOVELOOKUPBUTTONTOOLTIP:Usuwa edytowany odnośnik
LEF_LBL_CONTAINERSELECTEDINFORMATION:Wybrano kolekcję elementów - zdefiniuj parametry filtrowania.
LEF_LBL_FILTERABLEELEMENTSELECTEDINFORMATION:Określ, jakie warunki ma spełnić element, którego parametry chcesz pobrać. Jeżeli warunki spełni więcej niż jeden element, to zostanie użyty pierwszy element spełniający te warunki.
ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_AND:I
ENM_TIT_WBLOOKUPCONDITIONLOGICALOPERATOR_OR:Lub
ENM_TIT_WBLISTFIELDACTIONTYPE_DISPLAY:Wyświetlanie
ENM_TIT_WBLISTFIELDACTIONTYPE_EDIT:Edycja
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_ERROR:Błąd
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_MESSAGE:Informacja
ENM_TIT_WBWORKFLOWVALIDATIONRESULTTYPE_WARNING:Ostrzeżenie
INT_HDR_WBFIELDPERMISSIONCOLUMNNAME:Kolumna
INT_HDR_WBPERMISSIONALLOWALLTEXT:Wszystkim użytkownikom
.LocalizedStrings End";
                }

                using (IsolatedStorageFile folderForApp = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // CreateFile replaces any existing file with an empty one. Closing it straight
                    // away lets the OpenFile with FileMode.Open below succeed and write into an
                    // empty file, so no tail of a longer earlier text survives.
                    IsolatedStorageFileStream fileStream = folderForApp.CreateFile("wbdlocal.txt");
                    fileStream.Close();

                    // Disposing the writer flushes the text and closes the stream before the read
                    // phase opens the same file again.
                    using (StreamWriter writer = new StreamWriter(folderForApp.OpenFile("wbdlocal.txt", FileMode.Open, FileAccess.Write)))
                    {
                        writer.Write(file);
                    }
                }
            }
            {
                // This block runs whether or not the file was just rewritten. It collects every
                // line that parses as a pair, in file order.
                List<DictionaryEntry> newVariables = new List<DictionaryEntry>();
                using (IsolatedStorageFile folderForApp = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // After the write above the file is present. If it were missing, the list
                    // would stay empty and the culture code would be whatever the static header
                    // fields last held.
                    if (folderForApp.FileExists("wbdlocal.txt"))
                    {
                        IsolatedStorageFileStream fileStream = folderForApp.OpenFile("wbdlocal.txt", FileMode.Open, FileAccess.Read, FileShare.Read);
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            // Discards the title line. The remaining header lines, and the end
                            // marker, are dropped later by the colon check instead.
                            reader.ReadLine();
                            // EndOfStream is checked before each read, so ReadLine never hands
                            // null to ParseVariablesPair, whose Split call would fail on it.
                            while (reader.EndOfStream == false)
                            {
                                string line = reader.ReadLine();
                                DictionaryEntry newVariable = ParseVariablesPair(line);
                                // Key and Value are null only together, for lines without a colon,
                                // so this check drops exactly those lines.
                                if (newVariable.Key != null && newVariable.Value != null)
                                {
                                    newVariables.Add(newVariable);
                                }
                            }
                        }
                        fileStream.Close();
                        // Parsing the header a second time, from the freshly written file,
                        // refreshes CultureCode and the other static fields. ReadHeader closes
                        // this new stream through its own reader.
                        WBLocalizationFileHeader.ReadHeader(folderForApp.OpenFile("wbdlocal.txt", FileMode.Open, FileAccess.Read, FileShare.Read));
                    }
                }
                {
                    // The culture name comes from the static header fields set by the
                    // ReadHeader call on the file parsed just above.
                    string cultureCode = WBLocalizationFileHeader.CultureCode;
                    // The code is the second space-separated token of the third header line; for
                    // example, ".Culture pl-PL" gives pl-PL. new CultureInfo throws if the
                    // platform does not recognise that name.
                    _culture = new CultureInfo(cultureCode);
                    // Receives the pairs exactly as parsed, with surrounding spaces and repeated
                    // keys included.
                    WBInterfaceCultureVariables.Update(newVariables);
                }
            }
        }

        /// <summary>
        /// Holds only static members, so the header of the most recently read file is shared by all
        /// WBCultureInformation instances. A field keeps its previous value when its line fails to
        /// parse or is never reached.
        /// </summary>
        protected struct WBLocalizationFileHeader
        {
            /// <summary>
            /// The number of leading lines that ReadHeader examines; the KEY:Value pairs start
            /// after them.
            /// </summary>
            private const int HEADER_LENGTH = 5;
            private const int FOOTER_LENGTH = 1;

            private static string _title = "";
            public static string Title
            {
                get { return _title; }
            }

            private static string _wbVersion = "";
            public static string WorkBoxVersion
            {
                get { return _wbVersion; }
            }

            private static string _cultureCode = "";
            public static string CultureCode
            {
                get { return _cultureCode; }
            }

            private static string _fileVersion = "";
            public static string FileVersion
            {
                get { return _fileVersion; }
            }

            /// <summary>
            /// Only ReadHeader writes this field, and it only ever sets it to true.
            /// </summary>
            private static bool _isHeaderCorrupted = false;
            public static bool IsHeaderCorrupted
            {
                get { return _isHeaderCorrupted; }
            }

            public static void ReadHeader(IsolatedStorageFileStream fileStream)
            {
                string[] row;
                using (StreamReader reader = new StreamReader(fileStream))
                {
                    for (int i = 0; i < HEADER_LENGTH; i++)
                    {
                        string line = reader.ReadLine();
                        // IndexOf('.') == 0 requires the dot to be the very first character, so a
                        // line with a leading space fails.
                        if (line != null && line.IndexOf('.') == 0)
                        {
                            switch (i)
                            {
                                case 0:
                                    // Drops only the leading dot; the rest of the line, spaces
                                    // included, becomes the title.
                                    _title = line.Remove(0, 1);
                                    break;
                                case 1:
                                    // Splitting ".Version 0.4" on a single space gives
                                    // [".Version", "0.4"], so the value is "0.4". Two spaces in a
                                    // row or a trailing space produce an extra empty element,
                                    // which marks the header corrupted.
                                    row = line.Split(' ');
                                    if (row.Length == 2)
                                        _wbVersion = row[1];
                                    else
                                        _isHeaderCorrupted = true;
                                    break;
                                case 2:
                                    // Applies the same two-token rule as the version line. The
                                    // second token becomes CultureCode, which later feeds new
                                    // CultureInfo.
                                    row = line.Split(' ');
                                    if (row.Length == 2)
                                        _cultureCode = row[1];
                                    else
                                        _isHeaderCorrupted = true;
                                    break;
                                case 3:
                                    // Applies the same two-token rule to the file version line.
                                    row = line.Split(' ');
                                    if (row.Length == 2)
                                        _fileVersion = row[1];
                                    else
                                        _isHeaderCorrupted = true;
                                    break;
                                case 4:
                                    // Comparing the upper-cased line ignores the letter case of
                                    // the marker, but extra or missing spaces still fail the
                                    // check.
                                    if (line.ToUpper() != ".LOCALIZEDSTRINGS BEGIN")
                                        _isHeaderCorrupted = true;
                                    break;
                            }
                        }
                        else
                        {
                            // Stops at the first bad line, so the remaining header fields keep
                            // whatever values they already held.
                            _isHeaderCorrupted = true;
                            break;
                        }
                    }
                }
            }
        }
    }
}
