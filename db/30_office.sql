-- The document number that the office integration shows in links (DOKU_NR), and the
-- Office-integration profiles (archive client INI sections MsOffice.<application>.*, read by 010's
-- OiProfileService): per application one archive, one add, one query and one insert profile on
-- I_ARCHIV. Archive files the document under its name (BETREFF <- document name) without showing
-- the mask; Add and Insert find their document through the query profile. Outlook archives mails
-- with their attachments. Runs on every start: idempotent; values a person changed stay.
insert into sap_ini (section, key, value)
select 'MsOffice.' || a.app || s.section, s.key, s.value
from (values ('Word'), ('Excel'), ('PowerPoint'), ('Outlook')) as a(app)
cross join (values
  ('.Setup', 'ArchiveCount', '1'), ('.Setup', 'AddCount', '1'), ('.Setup', 'QueryCount', '1'), ('.Setup', 'InsertCount', '1'),
  ('.Setup', 'SendMode', 'SendMessageOnly'),
  ('.Archive.1', 'Name', 'Ablage'), ('.Archive.1', 'Ddc', 'I_ARCHIV'), ('.Archive.1', 'Mask', 'ABLAGE_SB'),
  ('.Archive.1', 'HideMask', 'true'), ('.Archive.1', 'RevComment', 'Office Revision'),
  ('.Archive.1', 'ArchiveOriginal', 'true'), ('.Archive.1', 'ArchiveAttachments', 'true'), ('.Archive.1', 'AttachmentsRule', 'None'),
  ('.Archive.1', 'FieldCount', '1'), ('.Archive.1', 'SaperionField.1', 'BETREFF'), ('.Archive.1', 'SourceType.1', 'Property'),
  ('.Archive.1', 'Source.1', 'Name'),
  ('.Query.1', 'Name', 'Suche'), ('.Query.1', 'Ddc', 'I_ARCHIV'), ('.Query.1', 'Mask', 'SUCHE_SB'),
  ('.Add.1', 'Name', 'Revision'), ('.Add.1', 'QueryProfile', 'Suche'), ('.Add.1', 'ArchiveProfile', 'Ablage'),
  ('.Add.1', 'HideAddComment', 'true'),
  ('.Insert.1', 'Name', 'Verknüpfung'), ('.Insert.1', 'Ddc', 'I_ARCHIV'), ('.Insert.1', 'Mask', 'SUCHE_SB')
) as s(section, key, value)
on conflict do nothing;
-- Excel's archive profile also maps the workbook's custom property Kategorie to WI_BEZ (the metadata
-- window opens when such a property is read); the count goes up only when the mapping is new.
with mapping as (
  insert into sap_ini (section, key, value) values ('MsOffice.Excel.Archive.1', 'SaperionField.2', 'WI_BEZ'),
    ('MsOffice.Excel.Archive.1', 'SourceType.2', 'Property'), ('MsOffice.Excel.Archive.1', 'Source.2', 'Kategorie')
  on conflict do nothing returning key)
update sap_ini set value = '2' where section = 'MsOffice.Excel.Archive.1' and key = 'FieldCount'
  and exists (select 1 from mapping where key = 'Source.2');
-- A second Word archive profile, offered once MsOffice.Word.Setup's ArchiveCount is 2: the add-in then
-- asks which profile files a document.
insert into sap_ini (section, key, value) values ('MsOffice.Word.Archive.2', 'Name', 'Korrespondenz'),
  ('MsOffice.Word.Archive.2', 'Ddc', 'I_ARCHIV'), ('MsOffice.Word.Archive.2', 'Mask', 'ABLAGE_SB'),
  ('MsOffice.Word.Archive.2', 'HideMask', 'true')
on conflict do nothing;

alter table i_archiv add column if not exists doku_nr varchar(40);
