-- Office integration, Outlook ribbon (013 OutlookConnect): which buttons are enabled, read from the
-- Setup section of the archive client INI (MsOffice.Outlook.Setup, Show*Button = TRUE). Runs on every
-- start: idempotent; values a person changed stay.
insert into sap_ini (section, key, value)
select 'MsOffice.Outlook.Setup', s.key, 'TRUE'
from (values ('ShowArchiveButton'), ('ShowArchiveAddButton'), ('ShowArchiveNewButton'), ('ShowQueryButton'), ('ShowInsertButton')) as s(key)
on conflict do nothing;
-- The send-mode toggle's label: the Setup key named after the current send mode.
insert into sap_ini (section, key, value)
values ('MsOffice.Outlook.Setup', 'SendMessageOnly', 'Nur senden'), ('MsOffice.Outlook.Setup', 'CreateVersionOnly', 'Senden und ablegen')
on conflict do nothing;
