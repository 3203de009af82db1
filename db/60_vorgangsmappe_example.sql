-- Example documents for the binder program (006) and its connector (009): five archived
-- documents in I_ARCHIV whose element files ship in 006_PeldeRelCustomVorgangsmappe/example (paths
-- relative to the repository root, the programs' working directory): a letter, an invoice, a map,
-- a note document (no element; its text is the index field BEMERKUNG) and a mail document. The example
-- binder 006_PeldeRelCustomVorgangsmappe/example/Vorgang.bnd holds them. Idempotent.
do $$
declare
  doc record;
  row_id bigint;
  doc_id bigint;
begin
  for doc in select * from (values
      ('9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E01', 'A0000000000000000000000000000001', 'Anschreiben an den Mandanten', '01.12.2026', 'Anschreiben.txt'),
      ('9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E02', 'A0000000000000000000000000000002', 'Rechnung Jahresabschluss',     '05.12.2026', 'Rechnung.pdf'),
      ('9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E03', 'A0000000000000000000000000000003', 'Lageplan Grundstueck',         '10.12.2026', 'Lageplan.png'),
      ('9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E04', 'A0000000000000000000000000000004', 'Notiz Telefonat Mandant',      '12.12.2026', null),
      ('9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E05', 'A0000000000000000000000000000005', 'Mail Rueckfrage Belege',       '14.12.2026', 'Rueckfrage.eml'))
      as t(unique_id, hex_uid, betreff, datum, file_name)
  loop
    if not exists (select 1 from i_archiv where unique_dok_id = doc.unique_id) then
      insert into i_archiv (xhdoc, sysmodifyuser, unique_dok_id, betreff, mandant, sachbearbeiter, dokumentdatum)
        values (doc.hex_uid, 'ADMIN', doc.unique_id, doc.betreff, '10001', 'Administrator', doc.datum)
        returning sysrowid into row_id;
      insert into sap_document (hex_uid, ddc, sysrowid, name, revision, revision_uid)
        values (doc.hex_uid, 'I_ARCHIV', row_id, doc.betreff, 1, doc.hex_uid)
        returning sap_document.doc_id into doc_id;
      if doc.file_name is not null then
        insert into sap_element (doc_id, revision, pos, file_name, stored_path)
          values (doc_id, 1, 1, doc.file_name, '006_PeldeRelCustomVorgangsmappe/example/' || doc.file_name);
      end if;
    end if;
  end loop;
end $$;

-- The connector's edit opens a note document (TORDEREL_ANWENDUNG = NOTIZ) in the archive client's
-- note script and a mail document (MAIL_DOK_ID and SYSELMID set) in its mail script.
insert into sap_property (doc_id, name, value)
  select d.doc_id, p.name, p.value from sap_document d join (values
      ('A0000000000000000000000000000004', 'TORDEREL_ANWENDUNG', 'NOTIZ'),
      ('A0000000000000000000000000000005', 'MAIL_DOK_ID', '<20261214093000.4711@kanzlei.example>'),
      ('A0000000000000000000000000000005', 'SYSELMID', 'A0000000000000000000000000000005'))
    as p(hex_uid, name, value) on p.hex_uid = d.hex_uid
  on conflict do nothing;
update i_archiv set bemerkung = 'Mandant ruft wegen der fehlenden Belege zurueck.'
  where unique_dok_id = '9D1C3A2E-5B7F-4C11-8E21-0A6B3C4D5E04' and bemerkung is null;

-- Like the archive's own tables, each table the binder's connector files into gives a new row its
-- UNIQUE_DOK_ID, which the binder's URL PELDEREL://<table>/<UNIQUE_DOK_ID> is made of.
alter table i_archiv alter column unique_dok_id set default upper(gen_random_uuid()::text);
alter table i_beleg alter column unique_dok_id set default upper(gen_random_uuid()::text);
alter table i_kammer alter column unique_dok_id set default upper(gen_random_uuid()::text);

-- The archive administrator may change the connector's options: a group whose role profile has
-- the administration command (the seventh flag) set.
insert into sap_profile (name, commands, description) values ('VORGANGSMAPPE_ADMIN', '0000001', 'Vorgangsmappe: Optionen')
  on conflict do nothing;
insert into sap_group (name, full_name, role) values ('VORGANGSMAPPE_ADMIN', 'Vorgangsmappe-Administration', 'VORGANGSMAPPE_ADMIN')
  on conflict do nothing;
insert into sap_group_member (group_name, member, kind) values ('VORGANGSMAPPE_ADMIN', 'ADMIN', 'U') on conflict do nothing;
