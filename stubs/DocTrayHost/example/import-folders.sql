-- Example archive client settings for the document tray's import folders.
insert into sap_ini (section, key, value) values
  ('TORDEREL A_DocuImport', 'Dir', '/tmp/doctray/import/docs'),
  ('TORDEREL A_DocuImport', 'Loeschen', 'false'),
  ('TORDEREL A_DocuImport', 'FileMaskImage', '*.PDF;*.Docx'),
  ('TORDEREL A_ImageImport', 'Dir', '/tmp/doctray/import/images'),
  ('TORDEREL A_ImageImport', 'Loeschen', 'TRUE'),
  ('TORDEREL A_ImageImport', 'FileMaskImage', '*.TIF;*.Png'),
  ('TORDEREL A_ImageImport', 'Backup', 'true'),
  ('TORDEREL A_ImageImport', 'BackupPath', '/tmp/doctray/import/backup')
on conflict (section, key) do update set value = excluded.value;
